using UnityEngine;

public class MoveR : MonoBehaviour {

	// 相机俯仰角 (-180 ~ 180)
	public static float camXAngle = 0;

	void Update () {
		if(Camera.mainCamera)
		{
			float x = Camera.mainCamera.transform.eulerAngles.x;
			camXAngle = x > 180 ? x - 360 : x;
		}
	}
}
