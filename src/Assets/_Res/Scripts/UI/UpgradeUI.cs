/*
 * Runs the stand-alone defense upgrade panel with the same step-by-step coin spending as the
 * upgrade half of the recommendation panel. ShowUpgrade saves the game state, switches to
 * UPGRADEDEFENSE and fills the labels from the player's stored level and progress. Update then
 * calls UpgradeBtnOnPress on each frame the upgrade button is held, and the OK button stores
 * progress and restores the saved state.
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour {
	public GameObject upgradeUI;
	public UILabel leftDefenseV;
	public UILabel rightDefenseV;
	public UISlider defenseSlider;
	public UILabel needCoins;
	public UILabel nd;
	private float preTime;
	private float intervalTime=0.01f;
	private GameState preState;
	
	public UILabel tjUpgradeTo;
	
	public ParticleSystem[] upgradePS;
	
	public TweenScale ts;
	
	public static UpgradeUI upgradeUIScript;
	
	// Use this for initialization
	void Start () {
		upgradeUIScript=this;		
		upgradeUI.SetActive(false);
	}
	
	public static string f="Jk";

	// Update is called once per frame
	void Update () {			
		if(UpgradeBtnClick.bUpgradeBtnPressed && GameR.gameState==GameState.UPGRADEDEFENSE) {
			UpgradeBtnOnPress();
		}	
	}
	
	public void QUpgradeDefenseBtnResponse() {
		string curBtnName = BtnClick.btnname;
		if("OK".Equals(curBtnName)) {
			// Restores the state saved in ShowUpgrade; if ShowUpgrade never ran, preState still
			// holds its default value.
			GameR.SetGameState(preState);
			PlayerRManager.player.setLevelUpgrade(defenseSlider.value);
			AESWComm.aeswComm.ShowCommBtn("3Nature");
			upgradeUI.SetActive(false);
		}
	}
	
	public void UpgradeBtnOnPress() {
			
		if(Time.time-preTime>intervalTime) {
			int ncs = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
			Debug.Log("Upgrade Need Total Coins:"+ncs);			
			// Each step costs ncs/50 coins for 0.02 of the slider, e.g. 20 coins when the level
			// costs 1000. The whole step is refused if coins would drop below zero.
			int useCoins = ncs/50;
			int curCoins = PlayerRManager.player.coins-useCoins;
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
			nd.text = GameStringR.upgradeLevelNeedCoins.Replace("$",string.Empty+(PlayerRManager.player.deflevel+1)).Replace("c",string.Empty+(int)(ncs*(1-defenseSlider.value)));
			// Shows what is left of this level's cost, (int)(ncs*(1-slider)): 1000 at slider 0.52
			// gives 480.
			needCoins.text=string.Empty+(int)(ncs*(1-defenseSlider.value));
			Debug.Log("ncs:"+ncs);
			Debug.Log("defenseSlider:"+(1-defenseSlider.value));
			preTime = Time.time;
			
			CommonUI.commonUIScript.UpdateCommon();
			
			GameR.gameSoundRes.PlayUpgrading();
		}
		
	}
					
	public void ShowUpgrade(bool bShow) {
		if(bShow) {
			
			ts.ResetToBeginning();			
			ts.Play();
						
			preState = GameR.gameState;
			upgradeUI.SetActive(true);			
			GameR.SetGameState(GameState.UPGRADEDEFENSE);
			
			ShowUpgrade2();											
		}else {
			upgradeUI.SetActive(false);
		}
	}
	
	private void ShowUpgrade2() {
		leftDefenseV.text=string.Empty+PlayerRManager.player.deflevel;
		rightDefenseV.text=string.Empty+(PlayerRManager.player.deflevel+1);
		int ncs = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
		// The slider starts from the player's stored progress, so earlier partial steps lower the
		// remaining cost shown.
		defenseSlider.value=PlayerRManager.player.deflevelUpgrade;
		needCoins.text=string.Empty+(int)(ncs*(1-defenseSlider.value));
		nd.text = GameStringR.upgradeLevelNeedCoins.Replace("$",string.Empty+(PlayerRManager.player.deflevel+1)).Replace("c",string.Empty+(int)(ncs*(1-defenseSlider.value)));
		tjUpgradeTo.text=GameStringR.tjUpgradeTo+GameR.modeManager.zombieModeLevel;
	}
	
	public void ClickOut() {
		Debug.Log("ClickOut");
	}
}
