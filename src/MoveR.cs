/*
 * Lets drags turn the view: NGUI sends touches that start on no widget here, OnDrag rotates the
 * camera's parent by the sensitivity, and Update publishes the camera's pitch.
 */
using UnityEngine;

public class MoveR : MonoBehaviour {

	// 相机俯仰角 (-180 ~ 180)
	public static float camXAngle = 0;

	void Awake () {
		// 没有按在按钮上的触摸交给这里
		UICamera.fallThrough = gameObject;
	}

	void Update () {
		if(Camera.mainCamera)
		{
			float x = Camera.mainCamera.transform.eulerAngles.x;
			// Euler x comes as 0 to 360, so 350 becomes -10 while 20 stays 20.
			camXAngle = x > 180 ? x - 360 : x;
		}
	}

	// 拖动屏幕转动视角 (转相机的父物体, 瞄准镜设置的相机localRotation不变)
	void OnDrag (Vector2 delta) {
		if(GameR.gameState != GameState.GAMEPLAY || !Camera.mainCamera)
		{
			return;
		}
		Transform view = Camera.mainCamera.transform.parent ? Camera.mainCamera.transform.parent : Camera.mainCamera.transform;
		Vector3 angles = view.localEulerAngles;
		view.localEulerAngles = new Vector3(angles.x - delta.y * GameR.sensitivityValue, angles.y + delta.x * GameR.sensitivityValue, angles.z);
	}
}
