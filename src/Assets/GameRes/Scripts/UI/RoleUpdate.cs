/*
 * Runs a defense-level upgrade paid in small installments while a button is held.
 * ShowRoleUpdate(true) saves the current game state in preSta and enters UPDATE. While
 * UpdateButton's static flag is set and the state is UPDATE, Update calls UpgradeBtnOnPress every
 * frame, throttled by intervalTime. Each step charges 1/50 of the level cost and moves the slider
 * 0.02; a full slider raises deflevel. Closing with "XSprite" saves the slider progress, then
 * either starts loading the play scene or returns to the earlier screen.
 */
using UnityEngine;

public class RoleUpdate : MonoBehaviour {
	public static RoleUpdate updateScript;
	public Transform updateObj;
	public Transform natureSlider;
	public Transform goldSlider;

	public UILabel maxPower;
	public UILabel curPower;
	public UILabel leftDefenseV;
	public UILabel rightDefenseV;
	public UISlider defenseSlider;
	public UILabel needCoins;
	public UILabel tjUpgradeTo;
	public UILabel upgradeToStillNeed;
	
	private GameState preSta;
	
	private float preTime;
	/// <summary>
	/// Minimum seconds between steps. A 60 fps frame takes about 0.0167 s, so every frame
	/// qualifies.
	/// </summary>
	private float intervalTime = 0.01f;
	
	void Awake () {
		updateScript = this;
	}
	
	public void ShowRoleUpdate(bool bShow){
		if(bShow){
			Cover.coverScript.ShowCover(true);
			updateObj.gameObject.SetActive(true);
			preSta = GameR.gameState;
			GameR.SetGameState(GameState.UPDATE);
			
			ShowUpgrade2();
		}else{
			Cover.coverScript.ShowCover(false);
			updateObj.gameObject.SetActive(false);
			GameR.SetGameState(preSta);
		}
	}
	
	public void UpgradeBtnOnPress(){
		if(Time.time - preTime > intervalTime){
			//1.how many total need
			int perLevelNeedCoins = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
			Debug.Log("Upgrade Need Total Coins:"+perLevelNeedCoins);
			//2.how many need each time
			int useCoins = perLevelNeedCoins/50;
			//3.how many I have now?
			int nowCoins = PlayerRManager.player.coins - useCoins;
			//4. if coins are not enough, need to recharge
			if(nowCoins < 0){
				ShowMessage.msg.showMsg(GameStringR.noCoins);
				Gold.goldScript.ShowGold(true);
				return;
			}
			PlayerRManager.player.setCoins(nowCoins);
			defenseSlider.value += 0.02f;
			if(defenseSlider.value >= 0.99f){ //50 steps of 0.02f add up to just under 1
				// On completion the level rises and the stored progress resets to 0 before
				// ShowUpgrade2 redraws. The cost is then recomputed for the new next level, so the
				// labels below show the new target.
				ShowMessage.msg.showMsg(GameStringR.upgradeSuccess.Replace("$",""+(PlayerRManager.player.deflevel+1)));
				PlayerRManager.player.setDefLevel(PlayerRManager.player.deflevel+1);
				PlayerRManager.player.setLevelUpgrade(0);
				ShowUpgrade2();
				GameR.gameSoundRes.PlayUpgrade();
				defenseSlider.value = 0;
				perLevelNeedCoins = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
			}
			// The remaining cost is total*(1 - progress), cut to an int: 1000 at 0.3 gives 700.
			// "$" is replaced by the next level and "c" by that amount.
			upgradeToStillNeed.text = GameStringR.upgradeLevelNeedCoins.Replace("$", ""+(PlayerRManager.player.deflevel+1)).Replace("c", ""+((int)(perLevelNeedCoins*(1-defenseSlider.value))));
			needCoins.text = ""+(int)(perLevelNeedCoins*(1-defenseSlider.value));
			preTime = Time.time;
			GameR.gameSoundRes.PlayUpgrading();
			CommonUI.commonUIScript.UpdateCommon();
		}
	}
	
	//defence upgrade
	private void ShowUpgrade2(){
		// Redraws from stored state, with the slider taken from deflevelUpgrade. The tjUpgradeTo
		// hint shows only while deflevel is below zombieModeLevel.
		leftDefenseV.text = ""+ PlayerRManager.player.deflevel;
		rightDefenseV.text = ""+ (PlayerRManager.player.deflevel+1);
		//get need coins  
		int perPriceUpgrade = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel+1);
		defenseSlider.value = PlayerRManager.player.deflevelUpgrade;
		needCoins.text = ""+(int)(perPriceUpgrade*(1-defenseSlider.value));
		upgradeToStillNeed.text = GameStringR.upgradeLevelNeedCoins.Replace("$", ""+(PlayerRManager.player.deflevel+1)).Replace("c", ""+((int)(perPriceUpgrade*(1-defenseSlider.value))));
		if(PlayerRManager.player.deflevel < GameR.modeManager.zombieModeLevel){
			tjUpgradeTo.text = GameStringR.tjUpgradeTo + GameR.modeManager.zombieModeLevel;
			tjUpgradeTo.gameObject.SetActive(true);
		}else{
			tjUpgradeTo.gameObject.SetActive(false);
		}
	}
	
	void Update () {
		if(UpdateButton.bUpgradeBtnPressed && GameR.gameState == GameState.UPDATE){
			UpgradeBtnOnPress();
		}
	}
	
	public void RoleUpdateResponse(){
		switch(BtnClick.btnName){
		case "XSprite":
			// Progress is saved before either branch, and bPlayBtn is cleared in both. When preSta
			// is ROLE, the Role panel is reopened, which sets ROLE again; otherwise the saved
			// state is restored directly.
			PlayerRManager.player.setLevelUpgrade(defenseSlider.value);
			if(bFromClickStartBtn == true){
				BtnClick.bPlayBtn = false;
				GameSoundResR.gameSoundRes.PlayButtonClick();
				ProgressUI.progressUIScript.ShowProgressUILoadPlayScene();
			}else{
				BtnClick.bPlayBtn = false;
				GameSoundResR.gameSoundRes.PlayBack();
				Cover.coverScript.ShowCover(false);
				ShowRoleUpdate(false);
				if(preSta == GameState.ROLE){
					Role.roleScript.ShowRole(true);
				}else{
					GameR.gameState = preSta;
				}
				CommonUI.commonUIScript.UpdateCommon();
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// When true, closing the dialog starts loading the play scene instead of returning to the
	/// earlier screen.
	/// </summary>
	public bool bFromClickStartBtn = false; 
}
