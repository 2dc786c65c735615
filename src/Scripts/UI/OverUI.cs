/*
 * Runs the end-of-round screens. ShowGameOver switches to QGAMEOVER and wears down the selected
 * armor and gloves. On a win it shows the result banner, hides it after 3 s and opens the summary
 * panel through ShowQOver after 4 s; on a loss only the banner appears, and Cancel opens the
 * panel. ShowQOver fills the zombie-mode labels, credits coins, turns accuracy into stars revealed
 * through delayed Invoke calls, then adds experience and animates the level bar and coin count
 * with coroutines that restart themselves and read the shared exp and endCoins fields. The payment
 * callbacks either revive the player or grant a weapon bundle and reload the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class OverUI : MonoBehaviour {

	public GameObject qOver;
	public UILabel kills, headShots, time, reward, level;
    public GameObject levelObj;
	private bool btnEnable;
	public GameObject winObj,lostObj,overItem,gift;
	public UITweener[] tweeners;
	public UISlider djProccess;
	public UILabel djValue;
	public UILabel djProcessValue;
	public static OverUI overUIScript;
	private GameObject go1, go2, go3;
	public GameObject[] starsParent;
	public GameObject[] stars;
	private float exp;
	private int endCoins;
	/// <summary>
	/// Registers the static instance other scripts call into; the panel stays hidden until
	/// ShowQOver.
	/// </summary>
	void Start () {
		qOver.SetActive(false);
		overUIScript = this;
	}
	/// <summary>
	/// Removes stars left from an earlier showing so that reopening the panel does not stack them;
	/// Unity's null check skips fields that are unset or already destroyed.
	/// </summary>
	private void ClearAllStars(){
		if(go1){
		  Destroy(go1.gameObject);
		}
		if(go2){
		   Destroy(go2.gameObject);
		}
		if(go3){
		  Destroy(go3.gameObject);
		}
	
	}
	/// <summary>
	/// star1 to star3 are called by name through Invoke; after reparenting, local position and
	/// scale are reset so the star sits exactly on its anchor.
	/// </summary>
	public void star1(){
        GamePlayR.gameSoundResPlay.PlayOutStar();
		go1 = Instantiate(stars[0])as GameObject;
		go1.transform.parent = starsParent[0].transform;
		go1.transform.localPosition = Vector3.zero;
		go1.transform.localScale = new Vector3(1,1,1);
	}
	public void star2(){
        GamePlayR.gameSoundResPlay.PlayOutStar();
		go2 = Instantiate(stars[1])as GameObject;
		go2.transform.parent = starsParent[1].transform;
		go2.transform.localPosition = Vector3.zero;
		go2.transform.localScale = new Vector3(1,1,1);
		}
	public void star3(){
        GamePlayR.gameSoundResPlay.PlayOutStar();
		go3 = Instantiate(stars[2])as GameObject;
		go3.transform.parent = starsParent[2].transform;
		go3.transform.localPosition = Vector3.zero;
		go3.transform.localScale = new Vector3(1,1,1);
		}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
	/// <summary>
	/// Dispatches on BtnClick.btnname, the name of the button just clicked; the payment calls pass
	/// a method name on this object as the result callback.
	/// </summary>
	public void ResponseQOverBtn(){
		string btnname = BtnClick.btnname;
		Debug.Log(btnname);
		switch(btnname){
		case "BackBottom":
			ClearAllStars();
			GameR.gameManager.AddYDCount();
			ProgressUI.progressUIScript.ShowProgressUIloadUIScene();
			break;
		case "AgainBottom":
			RePlay();
			break;
		case "AgainBuyBottom":
			U3dCallAndroid.openPay(""+PAYITEM.supergift, gameObject, "getGiftRet");
			break;
		case "Cancel":
			HideResult();
			ShowQOver();
			break;
		case "Resure":
			U3dCallAndroid.openPay(""+PAYITEM.resure, gameObject, "getResureRet");
			break;

		}
	}
	/// <summary>
	/// The four guns of the gift bundle, used both to decide whether to offer it and to grant it.
	/// </summary>
	private GUNS gift2_gun1 = GUNS.wa2000;
	private GUNS gift2_gun2 = GUNS.awpaj;
	private GUNS gift2_gun3 = GUNS.m4hero;
	private GUNS gift2_gun4 = GUNS.m249;
	
	private void ShowQOver(){
		foreach (UITweener tween in tweeners) {
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		btnEnable = false;
		ClearAllStars();
		qOver.SetActive(true);

		if(GameR.gameManager.bWin){
			winObj.SetActive(true);
			lostObj.SetActive(false);
			overItem.SetActive(true);
			gift.SetActive(false);
			GamePlayR.gameSoundResPlay.PlayWin();
		}
		else{
			winObj.SetActive(false);
			lostObj.SetActive(true);
			// The gift offer replaces the normal item only when it was never bought and none of
			// the four guns is active yet.
			if(!PlayerRManager.player.bGift2 
			&& !GameR.weaponManager.GetWeapon((int)gift2_gun1).active
			&& !GameR.weaponManager.GetWeapon((int)gift2_gun2).active
			&& !GameR.weaponManager.GetWeapon((int)gift2_gun3).active
			&& !GameR.weaponManager.GetWeapon((int)gift2_gun4).active){
				
				overItem.SetActive(false);
				gift.SetActive(true);
			}
			else{
				overItem.SetActive(true);
				gift.SetActive(false);
			}
			GamePlayR.gameSoundResPlay.PlayLost();
		}
		
		// Stays 0 for any mode other than ZombieMode, and that 0 is what getExp receives.
		int killCount = 0;
		PlayerRManager.player.setSMode(BFAndZombieModeManager.gkilledCount,BFAndZombieModeManager.zkilledCount
			,BFAndZombieModeManager.bkilledCount,BFAndZombieModeManager.headshots);
		
		switch(GameR.modeManager.curMode){

		case GameMode.ZombieMode:
			killCount = BFAndZombieModeManager.bkilledCount + BFAndZombieModeManager.zkilledCount + BFAndZombieModeManager.gkilledCount;
			kills.text =""+ killCount;
			headShots.text =""+BFAndZombieModeManager.headshots;
			// Whole seconds since playTime; the fraction is truncated.
			time.text =""+(int)(Time.time - BFAndZombieModeManager.playTime);
			reward.text = ""+GameManagerR.rewardCoins;
			levelObj.SetActive(true);
			
			PlayerR player = PlayerRManager.player;
			// Coins are credited at once; the reward label shows the full sum, then
			// UpdateCoinsProcess recounts it from 1.
			player.setCoins(player.coins + GameManagerR.rewardCoins);
			level.text = "" + BFAndZombieModeManager.curSelectLevel;
			if(GameR.gameManager.bWin){
				// Accuracy is hits over shots: 14 of 20 gives 0.7, which is not above 0.7, so 2
				// stars. With 0 shots and 0 hits the float division gives NaN, which fails both
				// tests and yields 1 star.
				float score = (float)player.shoothited/(float)player.shootCount;
				Debug.Log(player.shoothited);
				Debug.Log(player.shootCount);
				int stars = 0;
				Debug.Log("score:" + score);
				if(score > 0.7){
					stars = 3;
					// Stars appear at 1, 2 and 3 s, and ShowCBtn runs one second after the last
					// one.
					Invoke("star1",1f);
					Invoke("star2",2f);
					Invoke("star3",3f);
					Invoke("ShowCBtn",4f);
				}
				else if(score <= 0.7 && score > 0.5){
					stars = 2;
					Invoke("star1",1f);
					Invoke("star2",2f);
					Invoke("ShowCBtn",3f);
				}
				else {
					stars = 1;
					Invoke("star1",1f);
					Invoke("ShowCBtn",2f);
				}
				// The stored rating for a level only ever rises.
				int curStar = GameR.modeManager.getStars(BFAndZombieModeManager.curSelectLevel);
				if(stars > curStar){
					GameR.modeManager.setStars(BFAndZombieModeManager.curSelectLevel, stars);
				}
				// Moves the selection to the next level after the stars are saved. ShowGameOver
				// has already used the old value for unlocking.
				BFAndZombieModeManager.curSelectLevel++;
			}
			else{
				Invoke("ShowCBtn",1f);
			}
			break;
		}
		
	   // Progress is a fraction of a level: 0.8 plus an exp of 0.3 reaches 1.1, so the level goes
	   // up and about 0.1 remains. At most one level is gained per call.
	   exp = NumericalExp.getExp(killCount, BFAndZombieModeManager.headshots, PlayerRManager.player.mixedLevel);
	   // The bar starts at the old progress so that UpdateDjProcess can animate it upward; after a
	   // level-up it restarts from 0.
	   djProccess.value = PlayerRManager.player.mixedLevelProcess;
	   PlayerRManager.player.mixedLevelProcess += exp;
	   if(PlayerRManager.player.mixedLevelProcess >= 1f){
	   		PlayerRManager.player.setMixedLevel(PlayerRManager.player.mixedLevel + 1);
	   		PlayerRManager.player.mixedLevelProcess -= 1f;
	   		djProccess.value = 0;
	   }
	   PlayerRManager.player.setMixedLevelProcess(PlayerRManager.player.mixedLevelProcess);
	   djValue.text = "" + PlayerRManager.player.mixedLevel;
	   djProcessValue.text = "" + (int)(PlayerRManager.player.mixedLevelProcess*100) + "/100";
	   PlayUI.playUIScript.ShowPlay(false);
	   StartCoroutine(UpdateDjProcess());
	   endCoins = 0;
	   if(GameManagerR.rewardCoins > 0){
	   		StartCoroutine(UpdateCoinsProcess());
	   }
	}
	
	/// <summary>
	/// Adds a tenth of exp every 0.05 s and restarts itself until the bar reaches the saved
	/// progress, which takes about ten steps without a level-up.
	/// </summary>
	IEnumerator UpdateDjProcess(){
		djProccess.value += exp*0.1f;
		yield return new WaitForSeconds(0.05f);
		if(djProccess.value < PlayerRManager.player.mixedLevelProcess){
			StartCoroutine(UpdateDjProcess());
		}
	}
	
	/// <summary>
	/// Counts up by one with a delay of 1.5 / rewardCoins, so the count takes about 1.5 s for any
	/// amount: 60 coins gives 60 steps of 0.025 s. The caller starts it only when the reward is
	/// positive, so the divisor is never 0.
	/// </summary>
	IEnumerator UpdateCoinsProcess(){
		reward.text =string.Empty+ (++endCoins);
		yield return new WaitForSeconds(0.05f/(GameManagerR.rewardCoins/30f));
		if(endCoins < GameManagerR.rewardCoins){
			StartCoroutine(UpdateCoinsProcess());
		}
	}

	/// <summary>
	/// Invoked after the last star, or after 1 s on a loss.
	/// </summary>
	private void ShowCBtn(){
		btnEnable = true;
	}
	
	public void ShowGameOver(){
		PlayerRManager.playerRManager.switchSightOrNo2();
		GameR.SetGameState(GameState.QGAMEOVER);
		if(GameR.gameManager.bWin){
			// Unlocks the next zombie level when the level just won is at or past the highest
			// unlocked one. This runs before ShowQOver increments curSelectLevel.
			if(GameR.modeManager.curMode == GameMode.ZombieMode && BFAndZombieModeManager.curSelectLevel >= GameR.modeManager.zombieModeLevel){
				GameR.modeManager.SetZombieModeLevel(BFAndZombieModeManager.curSelectLevel + 1);
			}
			GamePlayR.gameSoundResPlay.PlayWin1();
			QDT.qdt.ShowResult(true, true);
			Invoke("HideResult", 3f);
			Invoke("ShowQOver",4f);
		}
		else{
			GamePlayR.gameSoundResPlay.PlayLost1();
			QDT.qdt.ShowResult(true, false);
		}
		{
			PropR armor = GameR.propManager.getCurSelectedArmor();
			if(armor.getCount() > 0){
				armor.setDamage(armor.getDamage() - 1,false);
				if(armor.getDamage() <=0){
					armor.setCount(armor.getCount() - 1,false);
				}
				Debug.Log("armor.getDamage():" + armor.getDamage());
			}
			
			PropR gloves = GameR.propManager.getCurSelectedGloves();
			if(gloves.getCount() > 0){
				gloves.setDamage(gloves.getDamage() - 1, false);
				if(gloves.getDamage() <= 0){
					gloves.setCount(gloves.getCount() - 1, false);
				}
				Debug.Log("gloves.getDamage():" + gloves.getDamage());
			}
		}
	}
	
	public void HideResult(){
		QDT.qdt.ShowResult(false, GameR.gameManager.bWin);
	}
		
	/// <summary>
	/// Revive after the resure payment: health is 100 plus armor power plus defense, the crystal is
	/// refilled to a new full value, the current gun is re-equipped and play resumes.
	/// </summary>
	public void getResureRet(){
        HideResult();
		if(GameR.propManager.getCurSelectedArmorCount() > 0){
			PlayerRManager.player.setBlood(100+GameR.propManager.getCurSelectedArmor().getPower());
		}
		else{
			PlayerRManager.player.setBlood(100);
		}
		BFAndZombieModeManager.crystalBlood = 100 + NumericalZombieModeManager.getPlayerDefense(PlayerRManager.player.deflevel,BFAndZombieModeManager.curSelectLevel);
		PlayerRManager.player.setBlood(PlayerRManager.player.blood + NumericalZombieModeManager.getPlayerDefense(PlayerRManager.player.deflevel,BFAndZombieModeManager.curSelectLevel));
		BFAndZombieModeManager.fullCrystalBlood = BFAndZombieModeManager.crystalBlood;
		GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedGun());
		GameR.gameManager.bGameOver = false;
		GameR.SetGameState(GameState.GAMEPLAY);  
	}
	
	/// <summary>
	/// Gift payment result: unlocks and equips the four guns and adds 1000 coins and 5 each of
	/// grenade 2, glove 2, medical and decoy. The map reloads after 2 s, leaving time to read the
	/// message.
	/// </summary>
	public void getGiftRet(){
		PlayerRManager.player.setGift2(true);
		GameR.weaponManager.GetWeapon((int)gift2_gun1).setActive(true,false);
		GameR.weaponManager.GetWeapon((int)gift2_gun2).setActive(true,false);
		GameR.weaponManager.GetWeapon((int)gift2_gun3).setActive(true,false);
		GameR.weaponManager.GetWeapon((int)gift2_gun4).setActive(true,false);
		
				
		GameR.weaponManager.EquipeGun((int)gift2_gun2);
		GameR.weaponManager.EquipeGun((int)gift2_gun1);
		GameR.weaponManager.EquipeGun((int)gift2_gun3);
		GameR.weaponManager.EquipeGun((int)gift2_gun4);
				
		PlayerRManager.player.setCoins(PlayerRManager.player.coins + 1000);
		PropR p = GameR.propManager.getGrenade(2);
		p.setCount(p.count + 5,false);
		GameR.propManager.setCurSelectedGrenade(2);
		p = GameR.propManager.getGlove(2);
		p.setCount(p.count + 5,false);
		GameR.propManager.setCurSelectedGlove(2);
		p = GameR.propManager.getMedical();
		p.setCount(p.count + 5,false);
		p = GameR.propManager.getDecoy();
		p.setCount(p.count + 5,false);
		
		ShowMessage.msg.showMsg(GameStringR.getGift2Success);
		Invoke("RePlay",2f);
	}

	/// <summary>
	/// Reloads the scene named "map" followed by the current map index, which restarts the round.
	/// </summary>
	private void RePlay(){
		Application.LoadLevel("map" + GameR.mapManager.curMapIndex);
	}
}
