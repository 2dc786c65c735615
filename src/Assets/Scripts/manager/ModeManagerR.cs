/*
 * Tracks the current game mode, which of the two paid modes are unlocked, the zombie mode level
 * and per-level stars, and persists them in PlayerPrefs. The constructor loads the unlock flags
 * and level. It also copies the level into BFAndZombieModeManager.curSelectLevel, which
 * MapManagerR reads to pick the zombie map. Raising the level through SetZombieModeLevel unlocks
 * maps at levels 10, 20, 30 and 40.
 */
using UnityEngine;

public class ModeManagerR {
	public const string ModeActive= "mode.active";
	private bool sniperModeActive;
	private bool knifeModeActive;
	public const string ZombieModeLevel = "ZombieModeLevel";
    public const string ZombieModeStars = "ZombieModeStars";
	
	public GameMode curMode = GameMode.ZombieMode;
	
	private int zombieModeLeveltmp = 1;

    public int zombieModeLevel
    {
        // The getter adds back what the setter subtracts, so a read returns the value last
        // assigned, while the field holds only the shifted value.
        get { return zombieModeLeveltmp + 8943; }
        set { zombieModeLeveltmp = value - 8943; }
    }
    private int enemyCount = 2;
    private int enemyAI = 1;
	
	public ModeManagerR()
	{
		initMode();
	}
	
	public void SetEnemyCount( int eCount )
	{
		enemyCount = eCount;
	}
	public int GetEnemyCount()
	{
		return enemyCount;
	}
	
	public void SetEnemyAI( int ai )
	{
		enemyAI = ai;
	}
	public int GetEnemeyAI()
	{
		return enemyAI;
	}
	
	public void setCurMode(GameMode gm)
	{
		curMode = gm;
	}
	
	public GameMode getCurMode()
	{
		return curMode;
	}
	
	public int getModePrice(GameMode gm)
	{
		switch(gm)
		{
		case GameMode.KnifeMode:
			return 20000;
		case GameMode.SniperMode:
			return 18000;
		}
		// Every mode other than Knife and Sniper is priced 0.
		return 0;
	}
	
	public bool getModeActive(GameMode gm)
	{
		switch(gm)
		{
		case GameMode.KnifeMode:
			return knifeModeActive;
		case GameMode.SniperMode:
			return sniperModeActive;
		}
		return false;
	}
	
	public void setModeActive(GameMode gm)
	{
		switch(gm)
		{
		case GameMode.KnifeMode:
			knifeModeActive = true;
			break;
		case GameMode.SniperMode:
			sniperModeActive = true;
			break;
		}
		// The key joins ModeActive with the enum's name, such as mode.activeKnifeMode, and it is
		// written for any mode passed in.
		PreviewLabs.PlayerPrefs.SetBool(ModeActive + gm, true);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public void SetZombieModeLevel(int zml)
	{
        zombieModeLevel = zml;
		// The saved value is the plain level, not the shifted field, and initMode reads it back
		// through the setter.
		PreviewLabs.PlayerPrefs.SetInt(ZombieModeLevel, zml);
		PreviewLabs.PlayerPrefs.Flush();
		
		MapR map;
		// Thresholds 10, 20, 30 and 40 unlock maps 1 to 4 (0-based) cumulatively; for example,
		// level 25 unlocks maps 1 and 2. Maps already active are not rewritten, and
		// GameR.mapManager must exist.
		if(zombieModeLevel >= 10)
		{
			map = GameR.mapManager.GetMapByIndex(1);
			if(!map.active)
			{
				map.setActive(true);
			}
	
		}
		if(zombieModeLevel >= 20)
		{
			map = GameR.mapManager.GetMapByIndex(2);
			if(!map.active)
			{
				map.setActive(true);
			}
		}
		if(zombieModeLevel >= 30)
		{
			map = GameR.mapManager.GetMapByIndex(3);
			if(!map.active)
			{
				map.setActive(true);
			}
		}
		if(zombieModeLevel >= 40)
		{
			map = GameR.mapManager.GetMapByIndex(4);
			if(!map.active)
			{
				map.setActive(true);
			}
		}
	}
	
	public void setStars(int level ,int stars)
	{
		PreviewLabs.PlayerPrefs.SetInt(ZombieModeStars + level, stars);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public int getStars(int level)
	{
		// Returns 0 for a level with no saved stars.
		return PreviewLabs.PlayerPrefs.GetInt(ZombieModeStars+level,0);
	}
	
	public void initMode()
	{
		knifeModeActive = PreviewLabs.PlayerPrefs.GetBool(ModeActive+GameMode.KnifeMode,false);
		sniperModeActive = PreviewLabs.PlayerPrefs.GetBool(ModeActive + GameMode.SniperMode, false);
		
		zombieModeLevel = PreviewLabs.PlayerPrefs.GetInt(ZombieModeLevel, 1);
		// initMode is the only place shown that syncs curSelectLevel; SetZombieModeLevel does not
		// update it.
		BFAndZombieModeManager.curSelectLevel = zombieModeLevel;
	}
	
	public void CreateModeRoles()
	{
        BFAndZombieModeManager.bfAndZombieModeManager.InitGZ();
        BFAndZombieModeManager.bfAndZombieModeManager.CreateOneWakeGZB();
	}
	
}
