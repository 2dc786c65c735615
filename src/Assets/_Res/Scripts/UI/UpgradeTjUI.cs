/*
 * Shows a panel that pairs a defense-level upgrade with a recommended weapon to unlock.
 * ShowUpgradeTj remembers the current game state, switches to UPGRADETJ, fills both sections and
 * closes at once if neither has anything to offer. While in that state, Update repeats
 * UpgradeBtnOnPress as long as the upgrade button is held, spending coins in small steps. CloseUT
 * either returns to the remembered state or starts loading the current map scene. Unlocking goes
 * through a pay item or coins, and the coin route and the pay callback both end in
 * UnlockWeaponCallback.
 */
using UnityEngine;
using System.Collections;

public class UpgradeTjUI : MonoBehaviour {	
	public static string LScene="map";	
	
	public GameObject upgradeTjUI;
	
	public GameObject tjObj;
	public GameObject upgradeObj;
	
	public TweenScale ts;
	public UILabel tjUpgradeTo;
	public UILabel leftDefenseV;
	public UILabel rightDefenseV;
	public UISlider defenseSlider;
	public UILabel needCoins;
	public UILabel nd;
	private float preTime;
	private float intervalTime=0.01f;
	private GameState preState;
	
	public ParticleSystem[] upgradePS;
	
	public static UpgradeTjUI upgradeTjUIScript;
	
	public UILabel gunName;
	public UISprite gunSprite;
	
	public UILabel price;
	
	private int curTjWeapon;		
	
	private float wpScaleX;
	private float wpScaleY;
	
	// Use this for initialization
	void Start () {
		upgradeTjUIScript=this;		
		upgradeTjUI.SetActive(false);
		
		// Ratio of the gun widget's size to the reference sprite's pixel size. ShowRecommandWp
		// multiplies each weapon sprite's pixels by it so all guns share one scale: a 200-unit
		// widget over a 400-pixel reference gives 0.5, so a 300-pixel gun shows 150 wide.
		wpScaleX = gunSprite.localSize.x/gunSprite.atlas.GetSprite("ak47_gold").width;
		wpScaleY = gunSprite.localSize.y/gunSprite.atlas.GetSprite("ak47_gold").height;
	}

	// Update is called once per frame
	void Update () {			
		if(UpgradeBtnClick.bUpgradeBtnPressed && GameR.gameState==GameState.UPGRADETJ) {
			UpgradeBtnOnPress();
		}	
	}
	
	public void UpgradeDefenseTjBtnResponse() {
		string curBtnName = BtnClick.btnname;
		if("OK".Equals(curBtnName)) {			
			// OK stores the partial progress of the current level, the slider value from 0 to 1,
			// so that reopening resumes from it.
			PlayerRManager.player.setLevelUpgrade(defenseSlider.value);			
			CloseUT();
		} else if("Unlock".Equals(curBtnName)) {
			string payItemName  = GameR.weaponManager.getPayItemName((GUNS)curTjWeapon);
			if(payItemName!=null)
			{
				// With a pay item, the pay flow is handed this object and the name
				// UnlockWeaponCallback; nothing is marked active here.
				U3dCallAndroid.openPay(payItemName,gameObject,"UnlockWeaponCallback");
			}else{
				WeaponR wpr = GameR.weaponManager.GetWeapon(curTjWeapon);
				if(Shop.Buy(1, wpr.price)>0)
				{						
					wpr.setActive(true,false);				
					UnlockWeaponCallback();				
				}
			}				
		}
	}
	
	public void UpgradeBtnOnPress() {
			
		// An intervalTime of 0.01 s allows roughly one step per frame while the button is held.
		if(Time.time-preTime>intervalTime) {
			int ncs = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
			Debug.Log("Upgrade Need Total Coins:"+ncs);			
			// Each step costs a fiftieth of the level's full cost for 0.02 of the slider, so 50
			// steps pay for a level; with ncs 1000 each step takes 20 coins. Because of integer
			// division, a cost below 50 makes steps free.
			int useCoins = ncs/50;
			int curCoins = PlayerRManager.player.coins-useCoins;
			// A step the coins can't cover is refused whole: nothing is charged and the slider
			// stays put.
			if(curCoins<0) {
				ShowMessage.msg.showMsg(GameStringR.noCoins);
				return;
			}
			PlayerRManager.player.setCoins(curCoins);
																			
			defenseSlider.value+=0.02f;			
			if(defenseSlider.value>=0.99f) { //50 steps of 0.02f add up to just under 1
				ShowMessage.msg.showMsg(GameStringR.upgradeSuccess.Replace("$",string.Empty+(PlayerRManager.player.deflevel+1)));								
				PlayerRManager.player.setDefLevel(PlayerRManager.player.deflevel+1);								
				PlayerRManager.player.setLevelUpgrade(0.0f);	
				
				ShowUpgrade2();
				GameR.gameSoundRes.PlayUpgrade();
				defenseSlider.value=0.0f;
				ncs = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
			}
			// The remaining cost is the full cost times the unfilled share: ncs 1000 at slider
			// 0.52 shows 480.
			nd.text = GameStringR.upgradeLevelNeedCoins.Replace("$",string.Empty+(PlayerRManager.player.deflevel+1)).Replace("c",string.Empty+(int)(ncs*(1-defenseSlider.value)));
			needCoins.text=string.Empty+(int)(ncs*(1-defenseSlider.value));
			Debug.Log("ncs:"+ncs);
			Debug.Log("defenseSlider:"+(1-defenseSlider.value));
			preTime = Time.time;
			
			CommonUI.commonUIScript.UpdateCommon();
			
			GameR.gameSoundRes.PlayUpgrading();
		}
		
	}
					
	public void ShowUpgradeTj(bool bShow) {
		if(bShow) {
			
			ts.ResetToBeginning();			
			ts.Play();
						
			// Saved before switching to UPGRADETJ so that CloseUT can return to it.
			preState = GameR.gameState;
			upgradeTjUI.SetActive(true);			
			GameR.SetGameState(GameState.UPGRADETJ);
			
			bool curShowUpgrade = ShowUpgrade2();
			bool curShowRecommand = ShowRecommandWp();
			// Outside zombie mode the upgrade section is always hidden, and the panel stays open
			// only with a recommendation. In zombie mode it stays open if either section has
			// content, and the upgrade section is hidden once deflevel reaches zombieModeLevel.
			if(GameR.modeManager.curMode!=GameMode.ZombieMode) {
				if(!curShowRecommand) {
					CloseUT();
				}
				upgradeObj.SetActive(false);
			} else {
				if(!curShowUpgrade && !curShowRecommand) {
					CloseUT();
				}
				if(!curShowUpgrade) {
					upgradeObj.SetActive(false);
				}
			}
		}else {
			upgradeTjUI.SetActive(false);
		}
	}
	
	private bool ShowUpgrade2() {
		bool bCanUpgradeLevel = true;
		if(PlayerRManager.player.deflevel>=GameR.modeManager.zombieModeLevel) {
			bCanUpgradeLevel = false;
		}
				
		leftDefenseV.text=string.Empty+PlayerRManager.player.deflevel;
		rightDefenseV.text=string.Empty+(PlayerRManager.player.deflevel+1);
		int ncs = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
		defenseSlider.value=PlayerRManager.player.deflevelUpgrade;
		needCoins.text=string.Empty+(int)(ncs*(1-defenseSlider.value));
		nd.text = GameStringR.upgradeLevelNeedCoins.Replace("$",string.Empty+(PlayerRManager.player.deflevel+1)).Replace("c",string.Empty+(int)(ncs*(1-defenseSlider.value)));
		tjUpgradeTo.text=GameStringR.tjUpgradeTo+GameR.modeManager.zombieModeLevel;
		
		return bCanUpgradeLevel;
	}
	
	private bool ShowRecommandWp() {
		bool bHaveRecommandWp = true;	
		curTjWeapon = WeaponRecommend.getRecommendWeaponIndex();
		// -1 means there is nothing to recommend. Otherwise this index is also what Unlock and
		// UnlockWeaponCallback act on.
		if(curTjWeapon == -1) {
			tjObj.SetActive(false);
			bHaveRecommandWp = false;	
		}else{			
			WeaponR recommendWeapon = GameR.weaponManager.GetWeapon(curTjWeapon);			
			gunName.text = recommendWeapon.name;
			gunSprite.spriteName = recommendWeapon.spriteName;
			gunName.transform.parent.gameObject.SetActive(true);
			
			if(GameR.weaponManager.getPayItemName((GUNS)curTjWeapon)==null)
			{
				price.text = recommendWeapon.price+GameStringR.coins;
			}else{
				price.text = recommendWeapon.rmb+GameStringR.yuan;				
			}
			gunSprite.width = (int)(wpScaleX*gunSprite.atlas.GetSprite(gunSprite.spriteName).width);
			gunSprite.height = (int)(wpScaleY*gunSprite.atlas.GetSprite(gunSprite.spriteName).height);						
		}
		
		return bHaveRecommandWp;	
	}
	
	public void CloseUT() 
	{		
		// Both loading branches leave the panel visible and the game state unchanged while the map
		// scene loads.
		if(GameR.modeManager.getCurMode()==GameMode.ZombieMode && preState==GameState.LEVELSELECT) 
		{
			StartCoroutine(loadScene());
			ProgressUI.progressUIScript.ShowProgressUI();
		}						
		else if(preState == GameState.MAP)
		{
			StartCoroutine(loadScene());
			ProgressUI.progressUIScript.ShowProgressUI();
		}
		else
		{
			GameR.SetGameState(preState);
			upgradeTjUI.SetActive(false);		
		}
	}	
	
	IEnumerator loadScene() 
	{
		LScene = "map"+GameR.mapManager.curMapIndex;						
		Debug.Log(LScene);
		GameR.async = Application.LoadLevelAsync(LScene);
		// With activation off, Unity loads the scene but won't switch to it until
		// allowSceneActivation is set back to true.
		GameR.async.allowSceneActivation=false;	
		yield return GameR.async;      
	}
	
	public void UnlockWeaponCallback()
	{
		GameR.weaponManager.EquipeGun(curTjWeapon);		
		WeaponR wpr = GameR.weaponManager.GetWeapon(curTjWeapon);
		ShowMessage.msg.showMsg(GameStringR.unlockSuccessGunAndEquiped.Replace("$",wpr.name));		
		// After an unlock the next recommendation is shown; if none is left, the panel closes.
		if(!ShowRecommandWp()) {
			CloseUT();
		}
	}
}
