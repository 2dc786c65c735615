/*
 * Controls one spawned gangster enemy on top of RoleImp. Two state values work together:
 * gGameState (Safe, Fight or Hide) is the role the manager assigns, and assigning it resets
 * roleState to None, which LateUpdate then turns into a concrete role state. ChangeRoleState keeps
 * gGameState in step through its backing field. Each frame during play, LateUpdate settles the
 * role, runs either the stationary top-point AI or the base movement AI, and then UpdateAnim,
 * which feeds GLocomotion and the movement component. Kills and arrival at cover are reported to
 * BFAndZombieModeManager, which refills the fighter cap and advances waves.
 */
using UnityEngine;

public class Gangster : RoleImp

{	
	
	/// <summary>
	/// Shared by every gangster: the first hit on any gangster sets it, after which Safe gangsters
	/// ask the manager whether to fight or hide; InitGZ clears it.
	/// </summary>
	public static bool bStartFighting = false;
		
    public GGameState gGameState 
	{ 
		get
		{
			return gGameStateTmp;
		} 
		set
		{
			// Resetting roleState makes the next LateUpdate pick a role state that matches the new
			// value.
			gGameStateTmp = value;
			roleState = RoleState.None;
		}
	}
	
	private GGameState gGameStateTmp;
	
	public ParticleSystem fireEffectParticleSystem;

	public GType gtType;
	   
	protected Animator animator;
    
	private QGangsterSoundController gangsterSoundController;

	private GLocomotion locomotionG;
	
	private GAnimIndex gAnimIndex;
	
	public bool bTop;	
	
	/// <summary>
	/// Clip size and rounds left; ShootGun spends one round per shot and ReloadComplete refills to
	/// the full value.
	/// </summary>
	public float fullBulletsPerClip = 30f;
	public float bulletsPerClip = 30f;
	
	void Start () {		
		StartRole();
		animator = GetComponent<Animator>();
        gangsterSoundController = GetComponent<QGangsterSoundController>();		
		locomotionG = new GLocomotion(animator,this);
		gAnimIndex = new GAnimIndex();
		// Starts motionless; UpdateAnim sets the speed once the gangster walks.
		man.speed = 0;
	}
	
	// Update is called once per frame
	void Update () {			
							
	}
	
	/// <summary>
	/// Offset above the pivot, used as the shooting point when computing aim pitch.
	/// </summary>
	private Vector3 gBodyH = new Vector3(0,1.2f,0);
	private Vector3 preCorner = Vector3.zero * 100000;
	
	private Quaternion toQ = Quaternion.identity;
	
	
	public UISlider bloodSlider;
	
	// 战斗姿态 0表示蹲， 1 表示站
	private int iStand;
	void LateUpdate()
	{
		if(GameR.gameState==GameState.GAMEPLAY)
		{				
			if(bStartFighting&&gGameState==GGameState.Safe)
			{
				BFAndZombieModeManager.bfAndZombieModeManager.CheckGAI(this);
			}
			
			switch(gGameState)
		    {
			  case GGameState.Safe:

				// Safe gangsters pick idle or random walk with even odds.
				if(roleState==RoleState.None)
				{
					int rn = Random.Range(0,2);
					
					if(rn==0)
					{
					    ChangeRoleState(RoleState.Idle);
					}
					else
					{
					    ChangeRoleState(RoleState.RandomWalk);	
					}
				}				  
				  
				break;
			  case GGameState.Fight:
				if(roleState==RoleState.None)
				{
					iStand = Random.Range(0,2);
	    		 	ChangeRoleState(RoleState.Fighting);
				}
						
				break;			      
			  case GGameState.Hide:
				if(roleState==RoleState.None)
				{
				    ChangeRoleState(RoleState.Hide);
				}
				    
				break;
		    }
			
			
			if(bTop)
			{
				UpdateTopRole();	
			}
			else
			{
			    UpdateRole();	
			}
			
			UpdateAnim();	
			
		}
		else if(GameR.gameManager.bGameOver)
		{
			// After game over, live gangsters drop back to wandering in the Safe state.
			if(roleState!=RoleState.Die&&roleState!=RoleState.RandomWalk)
			{
				ChangeRoleState(RoleState.RandomWalk);
				gGameState = GGameState.Safe;
			}
			
			if(bTop)
			{
				UpdateTopRole();	
			}
			else
			{
			    UpdateRole();	
			}
			
			UpdateAnim();	
		}
		else
		{
			// Any other game state only stops movement; man can already be destroyed after death,
			// hence the check.
			if(man)
			{
				man.Stop();	
			}
		}
		
		// Turns the health bar toward the player target every frame.
		bloodSlider.transform.LookAt(towardPlayer);
	}
	
	public override void ChangeRoleState(RoleState rs) 
	{
		// Writes the backing field rather than the gGameState setter, so the role state just set
		// is not cleared to None; states not listed leave gGameState as it was, and every change
		// picks a new random destination.
		preRoleState = roleState;
		roleState = rs;
		
		switch(roleState)
		{
		case RoleState.Hide:
		    gGameStateTmp = GGameState.Hide;
			break;			
		case RoleState.ReadyFight:
			gGameStateTmp = GGameState.Hide;
			break;
		case RoleState.Fighting:
			gGameStateTmp = GGameState.Fight;
			break;
		case RoleState.FindingPlayer:
			gGameStateTmp = GGameState.Fight;
			break;
		case RoleState.Reload:
			gGameStateTmp = GGameState.Fight;
			break;	
		}
		
		RandomDestination();
	}
	
	protected  void UpdateTopRole()
	{
		if(!towardPlayer)
		{
			towardPlayer = GameObject.FindGameObjectWithTag(towardTag).transform;
		}

		// Top-point gangsters do not walk: hiding switches straight to ReadyFight and reports
		// cover, a random walk becomes idle, and searching becomes fighting.
		switch(roleState)
		{
			case RoleState.Idle:
		       PlayIdleAi();	
			   break;
			case RoleState.Hide:			
			    ChangeRoleState(RoleState.ReadyFight);
			    BFAndZombieModeManager.bfAndZombieModeManager.CheckGangsters(false);
				break;
			case RoleState.RandomWalk:
			    ChangeRoleState(RoleState.Idle);
				break;
			case RoleState.FindingPlayer:
				ChangeRoleState(RoleState.Fighting);
				break;
			
			case RoleState.ReadyFight:				
			    PlayReadyFightAi();
				break;
			case RoleState.Fighting:
			    PlayFightingAi();
				break;
			case RoleState.Reload:
				 PlayReloadAi();
				break;			
			case RoleState.FightingDestroyObj:
				PlayFightingDestroyAi();
				break;
			case RoleState.FightingEggObj:
			    PlayFightingEggAi();
				break;
			case RoleState.FindingDestroyObj:
				 PlayFindingDestroyAi();
				break;
			case RoleState.FindingEggObj:
			    PlayFindingEggAi();
				break;											
			case RoleState.Hited:						
				break;										
		}			
	}	
	
	private void UpdateAnim()
	{
		switch(roleState)
		{
			case RoleState.Idle:
				locomotionG.DoIdle(gAnimIndex.idle);
				man.Stop();
				break;
			case RoleState.Hide:
				locomotionG.DoCarefulMove(gAnimIndex.carefulMove);	
			    man.SetDestination(destination);

				// Blend 0 is the small-step variant and goes with speed 1.7; the other variant
				// moves at 3.5.
				if(gAnimIndex.carefulMove==0)
				{
					man.speed = 1.7f;
				}
				else
				{
					man.speed = 3.5f;
				}
				break;
			case RoleState.RandomWalk:
				locomotionG.DoRandomMove(gAnimIndex.randomMove);						
			    man.SetDestination(destination);
				
				if(gAnimIndex.randomMove==0)
				{
					man.speed = 1.7f;
				}
				else
				{
					man.speed = 3.5f;
				}
				break;
			
			case RoleState.ReadyFight:
				locomotionG.DoReadyFlight(gAnimIndex.readyFlight);				
				man.Stop();
				break;
			case RoleState.Fighting:
				
				 // Aims and shoots only when the player is visible and the gangster faces it;
				 // otherwise no shoot parameter changes this frame.
				 if(CanSeeTarget(towardPlayer)&&TowardTarget(towardPlayer))
		         {
			        if(ShootGun())
			        {			
			          // fShoot is the sine of the elevation to the player, from -1 to 1, and
			          // standing adds 1.5 to reach the standing blend range; a player 3 above the
			          // shooting point at distance 5 gives 0.6, or 2.1 standing.
			          float fShoot = (towardPlayer.position.y-(transform.position+gBodyH).y)/Vector3.Distance(towardPlayer.position,transform.position+gBodyH);	     
						
					  if(iStand==0)
					  {		
					      locomotionG.DoShoot(fShoot,gtType,true);	
					  }
					  else
					  {
					      locomotionG.DoShoot(fShoot+1.5f,gtType,true);	
					  }
			        }
			        else
			        {	
			          float fShoot = (towardPlayer.position.y-(transform.position+gBodyH).y)/Vector3.Distance(towardPlayer.position,transform.position+gBodyH);
					
						if(iStand==0)
						{
							locomotionG.DoShoot(fShoot,gtType,false);	
						}
						else
						{
							locomotionG.DoShoot(fShoot+1.5f,gtType,false);	
						}					
			        }			
		         }

  			     man.Stop();
				break;
			
			case RoleState.FightingDestroyObj:						
				break;
			case RoleState.FightingEggObj:		
				break;
			case RoleState.FindingPlayer:
				locomotionG.DoCarefulMove(gAnimIndex.carefulMove);	
			    man.SetDestination(destination);

				if(gAnimIndex.carefulMove==0)
				{
					man.speed = 1.7f;
				}
				else
				{
					man.speed = 3.5f;
				}
				break;			
			case RoleState.FindingDestroyObj:		
				break;
			case RoleState.FindingEggObj:					
				break;									
			case RoleState.Reload:
				locomotionG.DoReload(gAnimIndex.reload);					
				man.Stop();
				break;			
			case RoleState.Die:
				locomotionG.DoDie(0);			
				// Destroys the movement component once and sets it to null, so this guard and
				// LateUpdate's stop branch skip it on later frames.
				if(man)
				{
					man.Stop();
					Destroy(man);
					man = null;
				}
				break;					
			case RoleState.Hited:						
				break;										
		}
	}
	
	// Ai虚方法
	protected override void PlayIdleAi()
	{
	}	

	protected override void PlayHideAi()
	{
		
		// Reaching the hide spot turns the gangster to ReadyFight and lets the manager promote
		// another gangster to fill the fight cap.
		if(Distance2Pos(transform.position,destination) <= REACHTARGETDISTANCE)
		{
		    ChangeRoleState(RoleState.ReadyFight);	
			BFAndZombieModeManager.bfAndZombieModeManager.CheckGangsters(false);
		}
		
	}	
	protected override void PlayFightingAi()
	{		
		// starTime 0 marks a timer that has not started; after 5.5 to 10.5 s the gangster has a 4
		// in 10 chance (0 to 3 out of 0 to 9) to go hide, and the timer restarts either way.
		if(starTime == 0)
		{
			starTime = Time.time;
			TIMELONG = Random.Range(5.5f,10.5f);
		}
		
		if(Time.time - starTime >= TIMELONG)
		{
			starTime = 0;

		if(Random.Range(0,10)<=3)
		{
		    ChangeRoleState(RoleState.Hide);		
		}
			
		}
		
		// Losing sight of the player switches the gangster to searching.
		if(!CanSeeTarget(towardPlayer))
		{
			ChangeRoleState(RoleState.FindingPlayer);
		}
	}	
	
	protected virtual bool ShootGun()
	{
		// The first call only starts the timer; after that a shot fires every attackTimeInterval
		// seconds, and the method returns true only on frames that fire.
		if(beginAttackTime == 0)
		{
			beginAttackTime = Time.time;
		}
		
		if(Time.time - beginAttackTime >= attackTimeInterval)
		{
			fireEffectParticleSystem.Play();
			
			// Hits the player with probability hitPlayRandom; a miss draws the tracer toward a
			// point shifted by up to 0.8 on x and y.
			if(Random.value <= hitPlayRandom)
			{	
				PlayerRManager.playerRManager.ApplyDamage(attackforce);
				Instantiate(GamePlayR.gameRes.shootLine,fireEffectParticleSystem.transform.position,Quaternion.LookRotation(-fireEffectParticleSystem.transform.position+towardPlayer.position));		    			
			}
			else//miss
			{
				Vector3 targetPos = towardPlayer.position;
				
				targetPos.y += Random.Range(-0.8f,0.8f);
				targetPos.x += Random.Range(-0.8f,0.8f);
				
				Instantiate(GamePlayR.gameRes.shootLine,fireEffectParticleSystem.transform.position,Quaternion.LookRotation(-fireEffectParticleSystem.transform.position+targetPos));		 
			}		
			
			
			bulletsPerClip--;
			
			beginAttackTime = Time.time;
			
			if(gtType==GType.GTAK47)
			{
				gangsterSoundController.AK47ShootSound();
			}
			else if(gtType==GType.GHANDGUN)
			{
				gangsterSoundController.DeagleShoot();
			}
			else if(gtType==GType.GTM4)
			{
				gangsterSoundController.AK47ShootSound();
			}
			
			return true;			
		}
		else
		{			
			// An empty clip is noticed only on a frame that does not fire; the reload resets the
			// shot timer and plays a clip sound for rifles only.
			if(bulletsPerClip<=0)
			{
				ChangeRoleState(RoleState.Reload);
				beginAttackTime = 0;				
				if(gtType==GType.GTAK47)
				{
				    gangsterSoundController.AK47ClipSound();			
				}
				else if(gtType==GType.GTM4)
				{
				    gangsterSoundController.AK47ClipSound();			
				}
				
			}
			
			return false;			
		}	
		
		
	}
	
	protected override void PlayReadyFightAi()
	{		
		if(starTime == 0)
		{
			starTime = Time.time;
			TIMELONG = Random.Range(5.5f,10.5f);
		}
		
		if(Time.time - starTime >= TIMELONG)
		{
			starTime = 0;

		if(Random.Range(0,10)<=3)
		{
		    ChangeRoleState(RoleState.Hide);		
		}
			
		}

		// Keeps turning to face the player while waiting in ReadyFight.
		TowardTarget(towardPlayer);
	}
	

	
	protected override void PlayRandomWalkAi()
	{
		if(REACHTARGETDISTANCE >= Distance2Pos(transform.position,destination))
		{
			RandomDestination();
		}
	}	
	
	
	
	protected override void PlayFindingPlayerAi()
	{
		// Every 3 to 5 s the search picks a new destination and increments findingPlayerCount, and
		// it also picks one on reaching the current one; seeing the player resets the count, rolls
		// a new stance and resumes fighting.
		if(starTime == 0)
		{
			starTime = Time.time;
			TIMELONG = Random.Range(3f,5f);
		}
		
		if(Time.time - starTime >= TIMELONG)
		{
			starTime = 0;
			findingPlayerCount++;
			RandomDestination();					
		}
		
		if(Distance2Pos(transform.position,destination) <= REACHTARGETDISTANCE)
		{
			RandomDestination();			
		}		
		
		if(CanSeeTarget(towardPlayer))
		{
			findingPlayerCount = 0;
			iStand = Random.Range(0,2);
			ChangeRoleState(RoleState.Fighting);	
			RandomDestination();			
		}		
	}
	
	public void ReloadComplete()
	{		
		// Called from GLocomotion.DoReload when the reload clip ends; a dead gangster keeps its
		// Die state.
		if(roleState!=RoleState.Die)
		{
		    bulletsPerClip = fullBulletsPerClip;
		    ChangeRoleState(RoleState.Fighting);
		}
	}

	
	protected override void Killed(bool bHitHead)
	{					
		// Runs when the player hits this gangster. Damage is the current weapon's attackPower
		// times defense, doubled for a headshot: attackPower 20 with defense 0.5 takes 10 on the
		// body or 20 on the head.
		bStartFighting = true;

		// A gangster that is not already fighting has a 5 in 10 chance to start fighting at once.
		if(roleState!=RoleState.Fighting)
		{
			if(UnityEngine.Random.Range(0,10)<5)
			{
				ChangeRoleState(RoleState.Fighting);
			}
		}		

	    if(bHitHead)
		{		    
			blood -= 2*GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}
	    else
		{		    
	        blood -= GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}

		bloodSlider.value = blood/fullBlood;
			
		if(blood > 0)
		{			
			QDT.qdt.showEnemyBlood(blood/fullBlood);
			GameSoundResPlayR.gameSoundResPlayR.PlayHit();
		}
		else
		{											
			blood = 0;
			
			bloodSlider.value = blood/fullBlood;
			bloodSlider.gameObject.SetActive(false);

			if(bHitHead)
			{									
				QDT.qdt.ShowHeadShot();					
				BFAndZombieModeManager.headshots++;			
				
				GameSoundResPlayR.gameSoundResPlayR.PlayNiceSound();				
			}

			// The kill count and the Die state are set before CheckGangsters, which counts this
			// gangster as dead and compares kill totals, so the final kill can end the wave.
			BFAndZombieModeManager.gkilledCount++;
			
			QDT.qdt.showEnemyBlood(0);
			
			this.gameObject.tag = "GangstersDeath";	
			
			GameSoundResPlayR.gameSoundResPlayR.PlayGDie();
			
			ChangeRoleState(RoleState.Die);				
			
			BFAndZombieModeManager.bfAndZombieModeManager.CheckGangsters(true);
			
			RoleDIe();
		}
	}
}
