/*
 * Each frame puts both aim points at the screen center; lSize holds a shared crosshair size.
 */
using UnityEngine;

public class ArmR : MonoBehaviour {

	// 准星大小 (手套决定)
	public static float lSize = 20;

	// 子弹穿过的屏幕点: 屏幕中心
	public Vector3 armVec3;
	public Vector3 armSightVec3;

	void Update () {
		armVec3 = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		armSightVec3 = armVec3;
	}
}
