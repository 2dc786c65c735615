/*
 * Runs a round: StartGame clears the previous scene objects, builds the chosen map and equips
 * weapons. It then spawns the mode's roles and sets the player's health and arm size from the
 * selected props. It relies on the GameR managers, PlayerRManager and tagged scene objects being
 * present. The constructor loads a count stored under YDSTR and AddYDCount raises it; once that
 * count reaches 1 the mode is set to ZombieMode.
 */
using UnityEngine;

public class GameManagerR {

	public bool bWin = false;
	public bool bGameOver = false;
	public GameObject gui;
	public static int rewardCoins = 0;
	public const string YDSTR = "YDSTR";
    public int ydcount = 0;
	public static string codePart = "QG";
	
	public GameManagerR(){
        // When the stored count is 1 or more, GameR.modeManager must already exist, which is why
        // GameR.Awake creates it first.
        ydcount = PreviewLabs.PlayerPrefs.GetInt(YDSTR, 0);
        if (ydcount >= 1)
        {
            GameR.modeManager.setCurMode(GameMode.ZombieMode);
        }
	}
	
	//Game manager start to setup and start game for palyer
	public void StartGame()
	{

        //设置玩家的移动范围
		PlayerRManager.SetPlayerMovePoints();
        //reset palyer get coins
	    rewardCoins = 0;
		//Clear all game elements
	    ClearAll();
	    // All three clearing passes search by tag before CreateMap runs, so objects created below
	    // are never in their lists.
	    ClearEffect();
	    ClearMap();
	    //Create selected map for palyer
		GameR.mapManager.CreateMap();
		GameR.weaponManager.EquipeCurSelectedGun();
        Debug.Log("GameR.weaponManager.getCurSelectedGun:" + GameR.weaponManager.getCurSelectedGun());
        //Create mode enitys
	    GameR.modeManager.CreateModeRoles();
	    // Knife and Sniper modes start with the selected sub gun; every other mode starts with the
	    // selected main gun.
	    if (GameR.modeManager.curMode == GameMode.KnifeMode) {
	        GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedSubGun()); 
	    } else if (GameR.modeManager.curMode == GameMode.SniperMode) {
            GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedSubGun());
	    } else {
	        GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedGun());
	    }
		
		//Set palyer's state, include weapon, props
		PlayerRManager playerManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerRManager>();
        PlayerR p = PlayerRManager.GetPlayer();
		// Health starts at 100 plus the selected armor's power when the armor count is above 0;
		// for example, power 50 gives 150.
		if(GameR.propManager.getCurSelectedArmorCount()>0)
		{
			p.setBlood(100 + GameR.propManager.getCurSelectedArmor().getPower());
		}
		else
		{
			p.setBlood(100);
		}
		
	    int glovesCount = GameR.propManager.getCurSelectedGlovesCount();
        if (glovesCount > 0)
		{
			PropR gloves = GameR.propManager.getCurSelectedGloves();
			// The base length is multiplied by AdjustGui.xScale; without gloves the base is 20, so
			// xScale 1.5 gives 30.
			ArmR.lSize = gloves.power * AdjustGui.xScale;
		}
		else
		{
			ArmR.lSize = 20 * AdjustGui.xScale;
		}
		//set pelayer's blood, fullblood, bcf
	    if (GameR.modeManager.curMode == GameMode.ZombieMode) {
	        // Zombie mode adds a defense bonus from the player's deflevel and the selected level,
	        // on top of any armor value.
	        p.setBlood(p.blood + NumericalZombieModeManager.getPlayerDefense(p.deflevel, BFAndZombieModeManager.curSelectLevel));
	    }
        // fullBlood is taken after every bonus, and bcf is its reciprocal; for example, 150 gives
        // about 0.0067.
        p.fullBlood = p.blood;        	
        p.bcf = 1.0f / p.fullBlood;
		Debug.Log("player blood:"+p.blood);
		bGameOver = false;
		
		PlayUI.playUIScript.ShowPlay(true);
        Debug.Log("player.curSelectedGun" + p.curSelectedGun);
        Debug.Log("player.curSelectedMainGun" + p.curSelectedMainGun);
        Debug.Log("player.curSelectedSubGun" + p.curSelectedSubGun);
	    RenderSettings.skybox = GamePlayR.gameRes.skybox1;
	}
	
	//Clear all efftect included fire special, muzzle flash and collider special
	public void ClearEffect()
	{
		GameObject[] EfftectList = GameObject.FindGameObjectsWithTag("EF");
        foreach(GameObject EF in EfftectList)
		{
			Object.Destroy(EF.gameObject);
		}
        EfftectList = GameObject.FindGameObjectsWithTag("Egg");
        foreach (GameObject EF in EfftectList)
        {
            Object.Destroy(EF.gameObject);
        }
	}
	//Clear all map objs
	public void ClearMap(){
		GameObject[] mapList = GameObject.FindGameObjectsWithTag("MAP");
		foreach(GameObject map in mapList)
		{
			Object.Destroy(map.gameObject);
		}
	}
	//Clear all
	public void ClearAll()
	{
		GameObject[] DeathGangstersList = GameObject.FindGameObjectsWithTag("GangstersDeath");
		foreach(GameObject g in DeathGangstersList)
		{
			Object.Destroy(g.gameObject);
		}
		GameObject[] GangstersList = GameObject.FindGameObjectsWithTag("Gangsters");
		foreach(GameObject Gangsters in GangstersList)
		{
			Object.Destroy(Gangsters.gameObject);// destroy elements in array
		}		
		GameObject[] MedicalList = GameObject.FindGameObjectsWithTag("Medical");
		foreach(GameObject Medical in MedicalList)
		{
			Object.Destroy(Medical.gameObject);// destroy elements in array
		}	
        GameObject[] ZombieList = GameObject.FindGameObjectsWithTag("Zombie");
        foreach (GameObject g in ZombieList)
        {
            Object.Destroy(g);// destroy elements in array
        }
        GameObject[] ZombieDeathList = GameObject.FindGameObjectsWithTag("ZombieDeath");
        foreach (GameObject g in ZombieDeathList)
        {
            Object.Destroy(g);// destroy elements in array
        }
	}
	
	
	
	public void SetPlayerPosition(Transform player)
	{
		// Copies both position and rotation from the given transform onto the object tagged
		// PlayerObj, which must exist.
		Transform p = GameObject.FindGameObjectWithTag("PlayerObj").transform;
		p.position = player.position;
		p.eulerAngles =player.eulerAngles;
	}
	
	public void SetbGameOver(bool bOver)
	{
		bGameOver = bOver;
	}
	
	public void SetbWin(bool bWin)
	{
		this.bWin = bWin;
	}
	
	public void AddYDCount()
	{
	    // The in-memory count keeps growing, but it is saved only while below 8, so the stored
	    // value tops out at 7. For example, a call from 7 gives 8 and returns before saving. The
	    // switch to ZombieMode happens only on the call that reaches exactly 1.
	    ydcount++;
        if (ydcount == 1)
        {
            GameR.modeManager.setCurMode(GameMode.ZombieMode);
        }
        if (ydcount >= 8)
	    {
	        return;
	    }
        PreviewLabs.PlayerPrefs.SetInt(YDSTR, ydcount);
        PreviewLabs.PlayerPrefs.Flush();
	}
}
