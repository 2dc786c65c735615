/*
 * Wraps an Animator for the second player rig, using parameter hashes computed once in the
 * constructor. SquatIdle and StandIdle set the State integer and the Idle blend to 0 or 1, and
 * Shoot takes its Idle blend from the caller. CameraChange builds one from the Player-tagged
 * object.
 */
using UnityEngine;
/// <summary>
/// 第二套主角的动画参数: State (0蹲 1站 2射击 3换弹), Idle (0蹲 ~ 1站)
/// </summary>
public class AnimatorControl {

	private const int SQUAT = 0;
	private const int STAND = 1;
	private const int SHOOT = 2;
	private const int RELOAD = 3;

	private Animator animator;
	private int stateId;
	private int idleId;

	public AnimatorControl(Animator animator)
	{
		this.animator = animator;
		stateId = Animator.StringToHash("State");
		idleId = Animator.StringToHash("Idle");
	}

	public void SquatIdle()
	{
		animator.SetInteger(stateId, SQUAT);
		animator.SetFloat(idleId, 0f);
	}

	public void StandIdle()
	{
		animator.SetInteger(stateId, STAND);
		animator.SetFloat(idleId, 1f);
	}

	public void Reload()
	{
		// Only State changes here, so Idle keeps whatever value the last idle or shot gave it.
		animator.SetInteger(stateId, RELOAD);
	}

	public void Shoot(float idle)
	{
		animator.SetInteger(stateId, SHOOT);
		animator.SetFloat(idleId, idle);
	}
}
