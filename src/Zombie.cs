/*
 * Runs one zombie or boss through RoleImp's state machine, but only while the game is in play, and
 * stops its navigation agent otherwise. It walks to the crystal and strikes the crystal's shared
 * health on a timer. Whenever an object tagged Egg exists, it turns to that decoy instead, and
 * goes back to the crystal once the decoy is gone. Killed takes the current weapon's power off its
 * blood and, on death, updates the kill counts and asks the mode manager to check the wave.
 */
using UnityEngine;

public class Zombie : RoleImp
{
	// 吼叫间隔 (最小, 最大)
	public Vector2 roarTime = new Vector2(7, 15);

	public ZMB zmb = ZMB.Zombie;

	// 攻击距离
	public float attackDistance = 2.5f;

	public string idleAnim = "idle";
	public string walkAnim = "walk";
	public string attackAnim = "attack";
	public string dieAnim = "die";

	private ZBSound zbSound;

	private Transform eggObj;

	void Start()
	{
		StartRole();
		zbSound = GetComponent<ZBSound>();
		AddAnimName(RoleAnim.IdleAnim, idleAnim);
		AddAnimName(RoleAnim.WalkAnim, walkAnim);
		AddAnimName(RoleAnim.ShootAnim, attackAnim);
		AddAnimName(RoleAnim.DieAnim, dieAnim);
		AnimAddOk();
		callback = PlayClip;
	}

	void Update()
	{
		if (GameR.gameState == GameState.GAMEPLAY)
		{
			if (roleState != RoleState.Die)
			{
				zbSound.ZombieSound();
			}
			UpdateRole();
		}
		else if (man)
		{
			man.Stop();
		}
	}

	private void PlayClip(string clip)
	{
		if (animation)
		{
			animation.CrossFade(clip);
		}
	}

	public void SetRoarTime(float min, float max)
	{
		roarTime = new Vector2(min, max);
	}

	public void SetZmb(ZMB z)
	{
		zmb = z;
	}

	// 诱饵 (Egg) 还在就去咬诱饵
	private bool FindEgg()
	{
		// The static flag skips the search by tag while no decoy exists; eggObj changes only on a
		// true result, so callers check it first.
		if (!Egg.bHasEgg)
		{
			return false;
		}
		GameObject go = GameObject.FindGameObjectWithTag("Egg");
		if (!go)
		{
			return false;
		}
		eggObj = go.transform;
		return true;
	}

	protected override void PlayFindingDestroyAi()
	{
		if (FindEgg())
		{
			ChangeRoleState(RoleState.FindingEggObj);
			return;
		}
		Transform crystal = BFAndZombieModeManager.destroyObjPos.transform;
		man.SetDestination(crystal.position);
		if (NearTarget(crystal, attackDistance))
		{
			ChangeRoleState(RoleState.FightingDestroyObj);
		}
	}

	protected override void PlayFightingDestroyAi()
	{
		if (FindEgg())
		{
			ChangeRoleState(RoleState.FindingEggObj);
			return;
		}
		TowardTarget(BFAndZombieModeManager.destroyObjPos.transform);
		if (!Attack())
		{
			return;
		}
		// Each strike lands with chance hitPlayRandom; at 0.5 about every other strike takes
		// attackforce off the crystal, and the sound plays either way.
		if (Random.value <= hitPlayRandom)
		{
			BFAndZombieModeManager.crystalBlood -= attackforce;
			if (BFAndZombieModeManager.crystalBlood <= 0)
			{
				// Clamped at 0 so the shared value never goes negative; CrystalDestroyed ignores
				// repeat calls once the game is over.
				BFAndZombieModeManager.crystalBlood = 0;
				CrystalDestroyed();
			}
		}
		zbSound.ZombieAttackSound();
	}

	protected override void PlayFindingEggAi()
	{
		if (!FindEgg())
		{
			ChangeRoleState(RoleState.FindingDestroyObj);
			return;
		}
		man.SetDestination(eggObj.position);
		if (NearTarget(eggObj, attackDistance))
		{
			ChangeRoleState(RoleState.FightingEggObj);
		}
	}

	protected override void PlayFightingEggAi()
	{
		if (!FindEgg())
		{
			ChangeRoleState(RoleState.FindingDestroyObj);
			return;
		}
		TowardTarget(eggObj);
		if (Attack())
		{
			zbSound.ZombieAttackSound();
		}
	}

	// 攻击间隔到了就攻击一次
	private bool Attack()
	{
		// A zero start time marks the first call, so the first strike comes one full interval
		// later; with 1.5 s, strikes fall at 1.5, 3 and 4.5 s.
		if (beginAttackTime == 0)
		{
			beginAttackTime = Time.time;
		}
		if (Time.time - beginAttackTime < attackTimeInterval)
		{
			return false;
		}
		beginAttackTime = Time.time;
		return true;
	}

	// 水晶被摧毁, 游戏失败
	private void CrystalDestroyed()
	{
		if (GameR.gameManager.bGameOver)
		{
			return;
		}
		GameR.gameManager.SetbGameOver(true);
		GameR.gameManager.SetbWin(false);
		OverUI.overUIScript.ShowGameOver();
	}

	protected override void Killed(bool bHitHead)
	{
		if (bHitHead)
		{
			// A head shot counts double: power 10 with defense 1 takes 20 off instead of 10.
			blood -= 2 * GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}
		else
		{
			blood -= GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}

		if (blood > 0)
		{
			QDT.qdt.showEnemyBlood(blood / fullBlood);
			zbSound.ZombieHitedSound();
			return;
		}

		blood = 0;
		if (bHitHead)
		{
			QDT.qdt.ShowHeadShot();
			BFAndZombieModeManager.headshots++;
			GameSoundResPlayR.gameSoundResPlayR.PlayNiceSound();
		}
		if (zmb == ZMB.Boss)
		{
			BFAndZombieModeManager.bkilledCount++;
		}
		else
		{
			BFAndZombieModeManager.zkilledCount++;
		}
		QDT.qdt.showEnemyBlood(0);
		// Retagging takes it out of searches by its old tag before the wave is checked below.
		gameObject.tag = "ZombieDeath";
		zbSound.ZombieDieSound();
		ChangeRoleState(RoleState.Die);
		if (man)
		{
			man.Stop();
			// The agent is destroyed and the field nulled, so Update's else branch and later null
			// checks skip it.
			Destroy(man);
			man = null;
		}
		if (zmb == ZMB.Boss)
		{
			BFAndZombieModeManager.bfAndZombieModeManager.CheckBosses();
		}
		else
		{
			BFAndZombieModeManager.bfAndZombieModeManager.CheckZombies();
		}
		RoleDIe();
	}
}
