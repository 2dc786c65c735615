/*
 * Drives the sniper player's Animator through the integer iBLState plus blend floats, and tells
 * PlayerRManager when a one-shot clip (shoot, reload, insert) has finished. Looping states go
 * through DoState. One-shot states go through PlayedThrough, whose per-state flag lasts across
 * frames, so the matching Do method must be called every frame until the clip ends. Both write -1
 * once the requested state is current, which clears the request.
 */
using UnityEngine;

public class MainPlayerSniperLocomotion
{
	private const int IDLE = 1;
	private const int SHOOT = 2;
	private const int RUN = 3;
	private const int RELOAD = 4;
	private const int INSERT = 5;
	private const int IDLECROUCH = 6;
	private const int DIE = 7;

	private Animator m_Animator = null;

	private int m_iBLState;
	private int m_fIdle;
	private int m_fShoot;
	private int m_fDie;

	private PlayerRManager playerRManager;

	private bool bShoot;
	private bool bReload;
	private bool bInsert;

	public MainPlayerSniperLocomotion(Animator animator, PlayerRManager prm)
	{
		m_Animator = animator;

		m_iBLState = Animator.StringToHash("iBLState");
		m_fIdle = Animator.StringToHash("fIdle");
		m_fShoot = Animator.StringToHash("fShoot");
		m_fDie = Animator.StringToHash("fDie");

		playerRManager = prm;
	}

	// 已在该状态就不再切换
	private void DoState(string stateName, int state)
	{
		if(m_Animator.GetCurrentAnimatorStateInfo(0).IsName(stateName))
		{
			m_Animator.SetInteger(m_iBLState, -1);
		}
		else
		{
			m_Animator.SetInteger(m_iBLState, state);
		}
	}

	// 状态播完一次返回true (bFlag 进入状态时置位)
	private bool PlayedThrough(string stateName, int state, ref bool bFlag)
	{
		AnimatorStateInfo ai = m_Animator.GetCurrentAnimatorStateInfo(0);

		if(!ai.IsName(stateName))
		{
			m_Animator.SetInteger(m_iBLState, state);
			bFlag = true;
			return false;
		}

		m_Animator.SetInteger(m_iBLState, -1);

		// normalizedTime counts plays, so 1 means the clip has run once. The flag makes this
		// report true once per entry, and only after this code requested the state. If the
		// Animator is already in the state on the first call, the flag is still false and nothing
		// is reported until the state is left and entered again.
		if(bFlag && ai.normalizedTime >= 1)
		{
			bFlag = false;
			return true;
		}
		return false;
	}

	public void DoIdle(float fidle)
	{
		DoState("Base Layer.Idle", IDLE);
		m_Animator.SetFloat(m_fIdle, fidle);
	}

	// 狙击枪射击后要拉栓, 拉栓动作播完才能再射击
	public void DoShoot(float fshoot, bool bJuji)
	{
		// PlayedThrough runs first and clears its flag even when bJuji is false, so a finished
		// shot with bJuji false is consumed without EnableShoot or SetStateIdle.
		if(PlayedThrough("Base Layer.Shoot", SHOOT, ref bShoot) && bJuji)
		{
			playerRManager.EnableShoot();
			playerRManager.SetStateIdle();
		}
		m_Animator.SetFloat(m_fShoot, fshoot);
	}

	public void DoRun()
	{
		DoState("Base Layer.Run", RUN);
	}

	public void DoReload()
	{
		if(PlayedThrough("Base Layer.Reload", RELOAD, ref bReload))
		{
			playerRManager.EnableShoot();
		}
	}

	public void DoInsert()
	{
		if(PlayedThrough("Base Layer.Insert", INSERT, ref bInsert))
		{
			playerRManager.EnableShoot();
			playerRManager.SetStateIdle();
		}
	}

	public void DoIdle_Crouch()
	{
		DoState("Base Layer.IdleCrouch", IDLECROUCH);
	}

	public void DoDie(float fDie)
	{
		DoState("Base Layer.Die", DIE);
		m_Animator.SetFloat(m_fDie, fDie);
	}
}
