/*
 * Each frame, eases the camera toward closePoint when isStand is true and toward farPoint
 * otherwise, and keeps the player's squat or stand animation in step through AnimatorControl.
 * Squatting from the button clears both GameManager shooting flags, while Reload clears only
 * isPreShoot. The coroutines drive the scope: AmiShow shows it after 0.3 s, and AmingSight and
 * NormalSight change the main camera's fov by 4 each frame.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 蹲/站切换时相机远近, 狙击镜的显示与视野
/// </summary>
public class CameraChange : MonoBehaviour {

	public Transform cameraSelf;
	public Transform farPoint;
	public Transform closePoint;
	public GameObject sight;       // 狙击镜
	public float normalFov = 60f;
	public float sightFov = 20f;
	public float moveSpeed = 8f;

	public bool isStand = false;

	private AnimatorControl ani;

	void Start()
	{
		// Needs an object tagged Player that carries an Animator when the scene starts.
		ani = new AnimatorControl(GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>());
	}

	void Update()
	{
		Transform target = isStand ? closePoint : farPoint;
		float t = Time.deltaTime * moveSpeed;
		if (t > 1f)
		{
			t = 1f;
		}
		cameraSelf.position = cameraSelf.position + (target.position - cameraSelf.position) * t;
	}

	/// <summary>
	/// 蹲下/站起按钮
	/// </summary>
	public void ButtonSquat()
	{
		if (isStand)
		{
			GameManager.isShoot = false;
			GameManager.isPreShoot = false;
			CameraFar();
		}
		else
		{
			CameraClose();
		}
	}

	/// <summary>
	/// 换弹: 蹲下, 下次射击要重新站起
	/// </summary>
	public void Reload()
	{
		GameManager.isPreShoot = false;
		CameraFar();
	}

	public void CameraFar()
	{
		isStand = false;
		ani.SquatIdle();
	}

	public void CameraClose()
	{
		isStand = true;
		ani.StandIdle();
	}

	/// <summary>
	/// 关闭狙击镜, 视野恢复
	/// </summary>
	public IEnumerator NormalSight()
	{
		sight.SetActive(false);
		while (Camera.mainCamera.fov < normalFov)
		{
			Camera.mainCamera.fov += 4f;
			yield return new WaitForEndOfFrame();
		}
		// Snaps to normalFov because steps of 4 can overshoot, for example 58 goes to 62 and then
		// back to 60.
		Camera.mainCamera.fov = normalFov;
	}

	/// <summary>
	/// 站起后显示狙击镜
	/// </summary>
	public IEnumerator AmiShow()
	{
		yield return new WaitForSeconds(0.3f);
		sight.SetActive(true);
	}

	/// <summary>
	/// 视野拉近
	/// </summary>
	public IEnumerator AmingSight()
	{
		while (Camera.mainCamera.fov > sightFov)
		{
			Camera.mainCamera.fov -= 4f;
			yield return new WaitForEndOfFrame();
		}
		Camera.mainCamera.fov = sightFov;
	}
}
