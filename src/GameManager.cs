/*
 * Each frame, casts a ray from the main camera through the screen centre, filtered by layerMask,
 * and stores the hit in shared statics. A miss gives a point 100 units ahead of the camera.
 * CameraChange clears the shooting flags.
 */
using UnityEngine;
/// <summary>
/// 射击状态与准星指向 (屏幕中心射线)
/// </summary>
public class GameManager : MonoBehaviour {

	public static bool isShoot = false;
	public static bool isReload = false;
	public static bool isPreShoot = false;

	// 准星打到的点和物体, 没打到物体时为自己
	public static Vector3 shootVec3;
	public static GameObject curHitObj;

	public LayerMask layerMask = -1;

	void Awake()
	{
		curHitObj = gameObject;
	}

	void Update()
	{
		Camera cam = Camera.mainCamera;
		if (!cam)
		{
			return;
		}
		RaycastHit hit;
		if (Physics.Raycast(cam.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0)), out hit, Mathf.Infinity, layerMask))
		{
			shootVec3 = hit.point;
			curHitObj = hit.collider.gameObject;
		}
		else
		{
			shootVec3 = cam.transform.position + cam.transform.forward * 100f;
			curHitObj = gameObject;
		}
	}
}
