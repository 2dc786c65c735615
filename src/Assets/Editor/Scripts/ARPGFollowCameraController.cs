/*
 * Eases the camera's local position toward its Awake position, or toward that position plus
 * farOffset. Each CameraNear or CameraFar call closes deltaTime*moveSpeed of the gap, capped at
 * the whole gap, so arriving takes a call every frame.
 */
using UnityEngine;

// 跟随相机: 瞄准时拉近, 跑动/换弹时拉远
public class ARPGFollowCameraController : MonoBehaviour {

	public static ARPGFollowCameraController arpgfcc;

	// 远处机位相对近处机位的偏移
	public Vector3 farOffset = new Vector3(0, 0.3f, -1.5f);

	public float moveSpeed = 5f;

	private Vector3 nearPos;

	void Awake () {
		arpgfcc = this;
		nearPos = transform.localPosition;
	}

	public void CameraNear () {
		MoveTo(nearPos);
	}

	public void CameraFar () {
		MoveTo(nearPos + farOffset);
	}

	private void MoveTo (Vector3 pos) {
		float t = Time.deltaTime * moveSpeed;
		if(t > 1)
		{
			t = 1;
		}
		transform.localPosition = transform.localPosition + (pos - transform.localPosition) * t;
	}
}
