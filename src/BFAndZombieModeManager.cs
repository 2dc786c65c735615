/*
 * Runs the wave mode that mixes gangsters, zombies and bosses. InitGZ resets the static score and
 * kill counters, reads the level's kill targets and crystal health, and finds the current map's
 * spawn points, so it must run before any wave is created. CreateOneWakeGZB then spawns one wave,
 * with gangsters first until their target is met, then zombies, then bosses. Enemies report back
 * through CheckGangsters, CheckZombies or CheckBosses, and once no live enemy remains the next
 * wave or the win screen is scheduled three seconds later. Those checks also drive the kill-combo
 * counter, and the gangster checks cap how many gangsters are in the Fight state at once.
 */
using UnityEngine;
using System.Collections;

public class BFAndZombieModeManager : MonoBehaviour
{
	/// <summary>
	/// Holds the spawned gangster Transforms; entries whose object was destroyed compare equal to
	/// null and are skipped by every scan.
	/// </summary>
	private ArrayList gangstersList = new ArrayList();		
	/// <summary>
	/// Holds Zombie components for both zombies and bosses, so CheckZombies and CheckBosses scan
	/// the same list.
	/// </summary>
	private ArrayList zombiesList = new ArrayList();
	/// <summary>
	/// Seconds allowed between two kills for the second one to extend the combo in CheckCombo.
	/// </summary>
	public const float COMBOTIME = 6;
	public static int curWave;
	public static int curSelectLevel = 1;
	
	public static int headshots;
	/// <summary>
	/// Set to Time.time in InitGZ, so it holds the moment the match started rather than an elapsed
	/// duration.
	/// </summary>
	public static float playTime;
	/// <summary>
	/// Spawn points under the map's FreePoint child; GetComponentsInChildren also returns the
	/// FreePoint Transform itself, so it counts as one of the points.
	/// </summary>
	private Transform[] freePoints;
	/// <summary>
	/// Raised spawn points under the optional TopPoint child; gangsters placed here get bTop set.
	/// </summary>
	private Transform[] topPoints;
	public Transform[] gangsterAK47;
	public Transform[] gangsterHandGun;	
	
	private int gCountOneWave;
	
	/// <summary>
	/// Static so other classes can read and update the counts; Gangster.Killed increments
	/// gkilledCount.
	/// </summary>
	public static int needKillGangstersCount = 0;
	public static int gkilledCount = 0;
	
	/// <summary>
	/// Upper bound on gangsters kept in the Fight state at once; it is rolled for each gangster
	/// wave, and zombie and boss waves set it to 1.
	/// </summary>
	private int fightingGCount;
	
	public Transform[] zombies;
	public Transform[] bosses;	
	
	private int zCountOneWave;
	
	/// <summary>
	/// Health of the defended crystal; InitGZ sets it to 100 plus a defense bonus and copies that
	/// value into fullCrystalBlood as the maximum.
	/// </summary>
	public static float crystalBlood = 100;
	public static float fullCrystalBlood = 100;
	
	public static GameObject destroyObjPos;
	
	public static int needKillZombiesCount = 0;
	public static int needKillBossesCount = 0;
	public static int zkilledCount = 00;
	
	public static int bkilledCount = 0;
	/// <summary>
	/// Set in Awake so gangsters can call back into the manager without a reference.
	/// </summary>
	public static BFAndZombieModeManager bfAndZombieModeManager;
	
	void Awake()
	{
		bfAndZombieModeManager = this;
	}
	
	
	public void InitGZ() 
	{				
		gangstersList.Clear();
		Gangster.bStartFighting = false;
		curWave = 0;
		headshots = 0;
		gkilledCount = 0;
		PlayerRManager.player.shootCount = 0;
		PlayerRManager.player.shoothited = 0;
		playTime = Time.time;		
		freePoints = null;
		
		zkilledCount = 0;
		bkilledCount = 0;
		
		needKillGangstersCount = NumericalZombieModeManager.getEnemyCountGangster(curSelectLevel);
		needKillZombiesCount = NumericalZombieModeManager.getEnemyCountUnBoss(curSelectLevel);
		needKillBossesCount = NumericalZombieModeManager.getEnemyCountBoss(curSelectLevel);
		
		zCountOneWave = 0;
		crystalBlood = 100 + NumericalZombieModeManager.getPlayerDefense(PlayerRManager.player.deflevel,curSelectLevel);
		fullCrystalBlood = crystalBlood;
		
		// Each map has a child named "Map" plus its index under this tagged object, and that child
		// holds DestroyObjPos, FreePoint and optionally TopPoint.
		GameObject freePointObj = GameObject.FindGameObjectWithTag("GenerateGangstersPoints");
		
		destroyObjPos = freePointObj.transform.FindChild("Map" + GameR.mapManager.GetCurMapIndex()).FindChild("DestroyObjPos").gameObject;
		
		Transform tmpFreeTransform = freePointObj.transform.FindChild("Map" + GameR.mapManager.GetCurMapIndex()).FindChild("FreePoint");	
		
		freePoints = tmpFreeTransform.GetComponentsInChildren<Transform>();
		
		Transform tmpTopTransform = freePointObj.transform.FindChild("Map" + GameR.mapManager.GetCurMapIndex()).FindChild("TopPoint");
		
		// Maps without a TopPoint child do not assign topPoints here, so gangsters spawn only on
		// free points when it is null.
		if(tmpTopTransform)
		{
			topPoints = tmpTopTransform.GetComponentsInChildren<Transform>();
		}
		
	}
	
	public void CreateOneWakeGZB()
	{
		// The && short-circuits: when the gangster wave spawns anyone, no zombie wave is tried,
		// and bosses are tried only when both the gangster and zombie calls return 0 because their
		// targets are already met.
		if(CreateOneWakeG()<=0&&CreateOneWakeZ()<=0)
		{
			CreateOneWakeB();	
		}
	}
	
	private int CreateOneWakeZ()
	{
		// Returns 0 without clearing the scene or advancing the wave once enough zombies have
		// died, which lets CreateOneWakeGZB fall through to bosses.
		if(zkilledCount>=needKillZombiesCount)
		{
			return 0;						
		}
		
		GameR.gameManager.ClearAll();	
		curWave++;
		QDT.qdt.ShowRounds("" + curWave);
		
		zCountOneWave = NumericalZombieModeManager.getZombieCount(curWave,ZMB.Zombie,curSelectLevel);
		
		fightingGCount = 1;
		
		// Spawns the smaller of the wave size and the kills still needed; for example, a wave size
		// of 6 with 4 zombies left gives 4.
		int countTemp = needKillZombiesCount - zkilledCount;
		
		int createCount;
		
		if(zCountOneWave<=countTemp)
		{
			createCount = zCountOneWave;	
		}
		else
		{
			createCount = countTemp;	
		}
		
		// A working copy of the points, so each chosen point is removed and no two enemies of this
		// wave share one; the map therefore needs at least createCount points.
		ArrayList tmpPointsList = new ArrayList();
		
		tmpPointsList.Clear();
		
		foreach (Transform t in freePoints)
		{
			tmpPointsList.Add(t);
		}
		
		


		for(int i=0;i<createCount;i++)
		{										
			int di = Random.Range(0,tmpPointsList.Count);			
			
			Transform tmpT = (Transform)tmpPointsList[di];
			
			MakeZombie(tmpT.transform.position);

			tmpPointsList.Remove(tmpT);
		}
		
		return createCount;
	}
		
	
	private int CreateOneWakeB()
	{		
		if(bkilledCount>=needKillBossesCount)
		{
			return 0;						
		}
		
		GameR.gameManager.ClearAll();	
		curWave++;
		// Boss waves show a warning instead of the round number.
		QDT.qdt.ShowWarning();
		
		// The boss wave size comes from the zombie count call for this wave and is then capped by
		// the bosses still needed.
		zCountOneWave = NumericalZombieModeManager.getZombieCount(curWave,ZMB.Zombie,curSelectLevel);
		
		fightingGCount = 1;
		
		int countTemp = needKillBossesCount - bkilledCount;
		
		int createCount;
		
		if(zCountOneWave<=countTemp)
		{
			createCount = zCountOneWave;	
		}
		else
		{
			createCount = countTemp;	
		}
		
		ArrayList tmpPointsList = new ArrayList();
		
		tmpPointsList.Clear();
		
		foreach (Transform t in freePoints)
		{
			tmpPointsList.Add(t);
		}
		


		for(int i=0;i<createCount;i++)
		{										
			int di = Random.Range(0,tmpPointsList.Count);			
			
			Transform tmpT = (Transform)tmpPointsList[di];
			
			MakeBoss(tmpT.transform.position);

			tmpPointsList.Remove(tmpT);
		}
		
		return createCount;
	}
	
	
	private int CreateOneWakeG()
	{
		if(gkilledCount>=needKillGangstersCount)
		{
			return 0;						
		}
		
		GameR.gameManager.ClearAll();	
		curWave++;
		QDT.qdt.ShowRounds("" + curWave);
		
		// The integer Random.Range excludes its top bound, so a wave rolls 2 to 5 gangsters.
		gCountOneWave = Random.Range(2,6);				
		
		// Worked: level 1 gives maxa 2 and a fight cap of exactly 1; level 6 gives 3 and a cap of
		// 1 or 2; level 12 or higher is clamped to 4, for a cap of 1 to 3.
		int maxa = 2 + curSelectLevel/6;
		
		if(maxa>=4)
		{
			maxa = 4;	
		}
		
		fightingGCount = Random.Range(1,maxa);
		
		int countTemp = needKillGangstersCount - gkilledCount;
		
		int createCount;
		
		if(gCountOneWave<=countTemp)
		{
			createCount = gCountOneWave;	
		}
		else
		{
			createCount = countTemp;	
		}
		
		ArrayList tmpPointsList = new ArrayList();
		tmpPointsList.Clear();
		
		ArrayList tmpPointsListTop = new ArrayList();
		tmpPointsListTop.Clear();		
			
		foreach (Transform t in freePoints)
		{
			tmpPointsList.Add(t);
		}
		
		if(topPoints != null)
		{
			foreach (Transform t in topPoints)
			{
				tmpPointsListTop.Add(t);
			}
		}
		
		
		// Each spawn first picks a free point; when top points exist it has a 5 in 10 chance to
		// use a remaining top point instead, and only the list actually used loses that point.
		for(int i=0;i<createCount;i++)
		{										
			int di = Random.Range(0,tmpPointsList.Count);			
			
			Transform tmpT = (Transform)tmpPointsList[di];
			
			if(topPoints != null)
			{
				int topChance = Random.Range(0,10);
				
				if(topChance<5&&tmpPointsListTop.Count>0)
				{
				    tmpT = (Transform)tmpPointsListTop[Random.Range(0,tmpPointsListTop.Count)];		
					MakeGangster(tmpT.position,true);				
					tmpPointsListTop.Remove(tmpT);
				}
				else
				{
					MakeGangster(tmpT.transform.position,false);
					tmpPointsList.Remove(tmpT);	
				}
			}
			else
			{
				MakeGangster(tmpT.transform.position,false);
				tmpPointsList.Remove(tmpT);
			}
		}
		
		return createCount;
	}	
	
	
	
	/// <summary>
	/// Picks the AK47 or handgun prefab with even odds, records the weapon type, sets the target
	/// tags and applies level stats before the gangster is tracked.
	/// </summary>
	private void MakeGangster(Vector3 pos,bool bTop)
	{ 	
		Transform gangster = null;
		Gangster gang = null;
		
		int gkind = Random.Range(0,2);
		
		if(gkind==0)
		{
			gangster = Instantiate(gangsterAK47[Random.Range(0,gangsterAK47.Length)],pos,Quaternion.identity) as Transform;
			gang = gangster.GetComponent<Gangster>();
			gang.gtType = GType.GTAK47;			
		}
		else
		{
	       gangster = Instantiate(gangsterHandGun[Random.Range(0,gangsterHandGun.Length)],pos,Quaternion.identity) as Transform;
		   gang = gangster.GetComponent<Gangster>();
		   gang.gtType = GType.GHANDGUN;
		}
		
		if(gang!=null)
		{
		    gang.SetPlayerTag("Player");
	        gang.SetTowardTag("TowardTo");			
			
			NumericalFactory.EquipGNumerical(gang);						
			
			gang.bTop = bTop;
			
			gangstersList.Add(gangster);
		}	
		
		Debug.Log("gg.roleState:"+gang.roleState);
	}
	
	/// <summary>
	/// Gives the zombie a roar time range of 7 to 15, sets its target tags and stats, then starts
	/// it in the FindingDestroyObj state.
	/// </summary>
	private void MakeZombie(Vector3 pos)
	{		
		int zi = Random.Range(0,zombies.Length);
		
		Transform zombie = Instantiate(zombies[zi],pos,Quaternion.identity) as Transform;
		
		Zombie zom = zombie.GetComponent<Zombie>();
		zom.SetRoarTime(7,15);
		zom.SetPlayerTag("Player");
		zom.SetTowardTag("TowardTo");
		
		zom.SetZmb(ZMB.Zombie);
		
		NumericalFactory.EquipZNumerical(zom);
		zom.ChangeRoleState(RoleState.FindingDestroyObj);
				
		zombiesList.Add(zom);
	}
	
	/// <summary>
	/// Same setup as MakeZombie, but drawn from the bosses prefabs and marked ZMB.Boss.
	/// </summary>
	private void MakeBoss(Vector3 pos)
	{		
		int zi = Random.Range(0,bosses.Length);
		
		Transform zombie = Instantiate(bosses[zi],pos,Quaternion.identity) as Transform;
		
		Zombie zom = zombie.GetComponent<Zombie>();
		zom.SetRoarTime(7,15);
		zom.SetPlayerTag("Player");
		zom.SetTowardTag("TowardTo");
		
		zom.SetZmb(ZMB.Boss);
		
		NumericalFactory.EquipZNumerical(zom);
		zom.ChangeRoleState(RoleState.FindingDestroyObj);
		
		zombiesList.Add(zom);
	}
	
	/// <summary>
	/// Called by a gangster when it dies (bCombo true) or reaches cover (bCombo false); only deaths
	/// add to the combo.
	/// </summary>
	public void CheckGangsters(bool bCombo)
	{
		int localFightingGCount = 0;
		int trueCount = 0;
		
		for(int i=0;i<gangstersList.Count;i++)
		{
			Transform t = (Transform)gangstersList[i];
			
			if(t!=null)
			{				
				Gangster gg = t.GetComponent<Gangster>();
				if(gg.roleState!=RoleState.Die)
				{
					if(gg.gGameState==GGameState.Fight)
					{
						localFightingGCount++;
					}

					trueCount++;
				}
			}
		}
		
		// With no live gangster left, total kills of all three kinds are compared with the total
		// targets; Invoke by method name delays the win or the next wave by three seconds.
		if(trueCount<=0)
		{
			if(gkilledCount + zkilledCount + bkilledCount >= needKillGangstersCount + needKillZombiesCount + needKillBossesCount)
			{
				Invoke("InvokeGameOverDelay",3f);
			}
			else
			{
				Invoke("CreateOneWakeGZB",3f);
			}
		}

		if(bCombo)
		{
			CheckCombo();
		}

		// Passes the current fighter count so CheckGAI promotes only enough gangsters to reach
		// fightingGCount.
		CheckGAI(localFightingGCount);		
	}
	
	/// <summary>
	/// Walks the list in order and moves live, non-fighting gangsters into Fight until the cap is
	/// reached; the gGameState setter also resets their role state to None, so Gangster.LateUpdate
	/// picks a fighting state.
	/// </summary>
	private void CheckGAI(int localFightingGCount)
	{
		for(int i=0;i<gangstersList.Count;i++)
		{
			Transform t = (Transform)gangstersList[i];
			
			if(t!=null)
			{				
				Gangster gg = t.GetComponent<Gangster>();
				
				if(localFightingGCount<fightingGCount&&gg.gGameState!=GGameState.Fight&&gg.roleState!=RoleState.Die)
				{
					gg.gGameState = GGameState.Fight;
					localFightingGCount++;
				}

			}
		}			
	}
			

	/// <summary>
	/// Used by a Safe gangster once fighting has begun: it joins the fight if the live fighter
	/// count is below the cap and otherwise hides, and either assignment resets its role state to
	/// None.
	/// </summary>
	public void CheckGAI(Gangster gangster)
	{
		int localFightingGCount = 0;
		
		for(int i=0;i<gangstersList.Count;i++)
		{
			Transform t = (Transform)gangstersList[i];
			
			if(t!=null)
			{				
				Gangster gg = t.GetComponent<Gangster>();
				
				if(gg.roleState!=RoleState.Die&&gg.gGameState==GGameState.Fight)
				{
					 localFightingGCount++;
				}

			}
		}		
		
		if(gangster.roleState!=RoleState.Die)
		{
			if(localFightingGCount<fightingGCount&&gangster.gGameState!=GGameState.Fight)
			{
				gangster.gGameState = GGameState.Fight;
			}
			else
			{
				gangster.gGameState = GGameState.Hide;
			}
		}		
	}

	
	/// <summary>
	/// Counts live zombies and bosses together; the end-of-wave test is the same as in
	/// CheckGangsters, and every call adds to the combo.
	/// </summary>
	public void CheckZombies()
	{
		int trueCount = 0;
		
		for(int i=0;i<zombiesList.Count;i++)
		{
			Zombie z = (Zombie)zombiesList[i];	
			
			if(z!=null)
			{				
				if(z.roleState!=RoleState.Die)
				{
					trueCount++;
				}
			}
		}
		
		if(trueCount<=0)
		{
			if(gkilledCount + zkilledCount + bkilledCount >= needKillGangstersCount + needKillZombiesCount + needKillBossesCount)
			{
				Invoke("InvokeGameOverDelay",3f);
			}
			else
			{
				Invoke("CreateOneWakeGZB",3f);
			}
		}

		
		CheckCombo();
	}
	
	
	/// <summary>
	/// Identical to CheckZombies and scans the same shared list.
	/// </summary>
	public void CheckBosses()
	{
		int trueCount = 0;
		
		for(int i=0;i<zombiesList.Count;i++)
		{
			Zombie z = (Zombie)zombiesList[i];	
			
			if(z!=null)
			{				
				if(z.roleState!=RoleState.Die)
				{
					trueCount++;
				}
			}
		}
		
		if(trueCount<=0)
		{
			if(gkilledCount + zkilledCount + bkilledCount >= needKillGangstersCount + needKillZombiesCount + needKillBossesCount)
			{
				Invoke("InvokeGameOverDelay",3f);
			}
			else
			{
				Invoke("CreateOneWakeGZB",3f);
			}
		}

		
		CheckCombo();
	}
	
	
	/// <summary>
	/// Runs through Invoke three seconds after the last enemy of the final wave dies; it marks the
	/// game as over and won, then shows the end screen.
	/// </summary>
	void InvokeGameOverDelay()
	{
		GameR.gameManager.SetbGameOver(true);
		GameR.gameManager.SetbWin(true);
		OverUI.overUIScript.ShowGameOver();						
	}
	
	
	// for combo
	public int icombo = 0;
	public float preComboTime = 0;
	
	/// <summary>
	/// Worked: kills at 10 s, 14 s and 25 s give combo 1, then 2 (a 4 s gap, which plays combo
	/// sound 0 and shows 2), then a reset to 1 because the 11 s gap exceeds COMBOTIME; sound and
	/// display start at the second kill of a chain.
	/// </summary>
	void CheckCombo()
	{
		if(Time.time - preComboTime <= COMBOTIME)
		{
			preComboTime = Time.time;
			icombo++;
			
			if(icombo-2>=0)
			{		
			    GamePlayR.gameSoundResPlay.PlayCombo(icombo-2);			
			    PlayUI.playUIScript.ShowCombo(icombo);
			}
		}
		else
		{
			PlayUI.playUIScript.ShowCombo(1);			
			preComboTime = Time.time;
			icombo = 1;
		}	
	}	
}
