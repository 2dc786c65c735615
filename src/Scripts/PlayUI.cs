/*
 * Drives the in-game HUD. Awake registers the static playUIScript, sets the starting field of view
 * and the weapon-sprite scale, and enters GAMEPLAY state. Each frame, Update blinks icons for
 * items that have run out, fills the grenade and decoy cooldown overlays, and shows or hides the
 * left/right move controls. PlayBtnResponse routes presses by BtnClick.btnname to player actions
 * or coin purchases, then calls updatePlayData to refresh the labels. ShowPlay sets the cooldown
 * lengths and rates from the current items' power.
 */
using UnityEngine;

public class PlayUI : MonoBehaviour {
	public GameObject playUI;
	public GameObject sniperShot;
	public UISlider cameraFovS;
	private float preCameraFovSV;
	/// <summary>
	/// Starting at -100 keeps the cooldown inactive from the start: at Time.time 0, the elapsed
	/// time is 100, which is more than the 60 s cooldown.
	/// </summary>
	private float eggStartCoolTime=-100;
	private float eggCoolTime=60;
	/// <summary>
	/// Fill drain per second, the reciprocal of eggCoolTime (about 1/60 here); ShowPlay recomputes
	/// it.
	/// </summary>
	private float eggCoolRate=0.017f;
	private float gCoolRate=0.1f;
	
	public UILabel gunClip;
	public UILabel medicalCount;	
	public UILabel coinsCount;	
	public UILabel eggCount;
	public UILabel gCount;
	public UILabel killCount;
	
	public UISprite medicalSS;
	public UISprite clipSS;
	public UISprite gSS;
	public UISprite eggSS;
	/// <summary>
	/// Each blinking icon keeps its own last-toggle time, so the icons blink independently of one
	/// another.
	/// </summary>
	private float timeS=0;
	private float timeS2=0;
	private float timeS3=0;
	
	private float switchWTime;

	public GameObject egg;
	
	public UISlider bloodSlider;
	public UILabel bloodLabel;
	
	
	public UISlider leftSlider;
	public UISprite eggCool;
	public UISprite gCool;
	/// <summary>
	/// The static start time and length of the grenade cooldown are shared by every PlayUI; -100
	/// keeps the cooldown inactive at start.
	/// </summary>
	public  static float gStartCoolTime=-100;
	public  static float gCoolTime=10;
	public GameObject eggBtn;
	
	
	public GameObject snperIcon;
	public UISprite genageSprite;
	
	
	public UISprite tjWpSprite;
	
	
	public UILabel curLevel;
	
	public TweenAlpha blood;
	
	private int curTjWeapon;
	
	private float tjWpScaleX;
	private float tjWpScaleY;
	
	public GameObject sniperPanel;
	
	public GameObject ydPanel;
	
	public UILabel combo;
	public UILabel X;
	
	
	public UISprite mainGun;
	public UISprite subGun;
	
	
	public GameObject leftRightMoveUI;
	
	public static PlayUI playUIScript;
	void Awake(){
		playUIScript=this;
		preCameraFovSV=cameraFovS.sliderValue;
		// Maps the slider's 0..1 value linearly onto fovmin..fovmax; for example, 0.5 gives the
		// midpoint.
		GameR.fov=cameraFovS.sliderValue*(GameR.fovmax-GameR.fovmin)+GameR.fovmin;
		
		Debug.Log(tjWpSprite);
		
		// Ratio of the displayed size to the "ak" sprite's pixel size, reused to scale other
		// weapon sprites. For example, a 100-wide display of a 200-wide sprite gives 0.5, so a
		// 160-wide sprite is drawn 80 wide.
		tjWpScaleX=tjWpSprite.localSize.x/tjWpSprite.atlas.GetSprite("ak").width;
		tjWpScaleY=tjWpSprite.localSize.y/tjWpSprite.atlas.GetSprite("ak").height;
		
		ydPanel.SetActive(false);
		
		blood.gameObject.SetActive(false);
		
		GameR.SetGameState(GameState.GAMEPLAY);
		
		HideCombo();
		
	}
	
	void Update () {
		SSColor3(medicalSS,GameR.propManager.getMedical().getCount());
		SSColor2(eggSS,GameR.propManager.getDecoy().getCount());
		// With the bomb selected, the grenade icon blinks when grenades run out; otherwise the
		// clip icon blinks when the clips run out.
		if(PlayerRManager.player.curSelectedGun==(int)GUNS.BOMB){
			SSColor(gSS,GameR.propManager.getCurSelectedGrenades().getCount());
		}else{
			SSColor(clipSS,GameR.weaponManager.GetCurSelectWeapon().getClips());
		}
		
		// The overlay shrinks as time passes: fill = 1 - elapsed*rate. With a 10 s cooldown and a
		// rate of 0.1, fill is 0.6 after 4 s. The overlay is hidden once elapsed exceeds the
		// cooldown.
		if(Time.time-gStartCoolTime<=gCoolTime){
			if(!gCool.gameObject.active){
				gCool.gameObject.SetActiveRecursively(true);
			}
			gCool.fillAmount=1-(Time.time-gStartCoolTime)*gCoolRate;
		}else{
			if(gCool.gameObject.active){
				gCool.gameObject.SetActiveRecursively(false);
			}
		}
		

		if(Time.time-eggStartCoolTime<=eggCoolTime){
			if(!eggCool.gameObject.active){
				eggCool.gameObject.SetActiveRecursively(true);
			}
			eggCool.fillAmount=1-(Time.time-eggStartCoolTime)*eggCoolRate;
		}else{
			if(eggCool.gameObject.active){
				eggCool.gameObject.SetActiveRecursively(false);
			}
		}
		
		// Move controls are hidden while aiming; otherwise they appear only when there are more
		// than two move points.
		if(PlayerRManager.bSight||PlayerRManager.bTmpSight){
			if(leftRightMoveUI.active){
				leftRightMoveUI.SetActive(false);
			}
		}else{
			if(PlayerRManager.playerMovePoints!=null
			&&PlayerRManager.playerMovePoints.Length>2
			&&!leftRightMoveUI.active){
				leftRightMoveUI.SetActive(true);
			}
		}
		
		
	}
	
	/// <summary>
	/// While count is zero or less, flips the sprite between white and red at most every 0.5 s.
	/// Once stock returns, the sprite is reset to white if it has ever blinked (timeS3 nonzero).
	/// </summary>
	public void SSColor3(UISprite ss,int count){
		if(count<=0){
			if(Time.time-timeS3>0.5f){
				timeS3=Time.time;
				if(ss.color==Color.white){
					ss.color=Color.red;
				}else{
					ss.color=Color.white;
				}
			}
		}else{
			if(timeS3!=0){
				ss.color=Color.white;
			}
		}
	}

	/// <summary>
	/// Same blink as SSColor3, but timed by timeS2; Update uses it for the decoy icon.
	/// </summary>
	public void SSColor2(UISprite ss,int count){
		if(count<=0){
			if(Time.time-timeS2>0.5f){
				timeS2=Time.time;
				if(ss.color==Color.white){
					ss.color=Color.red;
				}else{
					ss.color=Color.white;
				}
			}
		}else{
			if(timeS2!=0){
				ss.color=Color.white;
			}
		}
	}
	
	/// <summary>
	/// Same blink using timeS; Update uses it for either the grenade icon or the clip icon.
	/// </summary>
	public void SSColor(UISprite ss,int count){
		if(count<=0){
			if(Time.time-timeS>0.5f){
				timeS=Time.time;
				if(ss.color==Color.white){
					ss.color=Color.red;
				}else{
					ss.color=Color.white;
				}
			}
		}else{
			if(timeS!=0){
				ss.color=Color.white;
			}
		}
	}
	
	public void updatePlayData(){
		WeaponR weapon=GameR.weaponManager.GetCurSelectWeapon();
		
		if(GameR.weaponManager.getCurSelectedGun()==(int)GUNS.BOMB){
			gunClip.text=""+0;
		}else{
			// Shows bullets in the current magazine over spare clips, for example "30/2".
			gunClip.text=""+weapon.bullets+"/"+weapon.clips;
		}
		
		medicalCount.text="X"+GameR.propManager.getMedical().getCount();
		coinsCount.text=""+PlayerRManager.player.coins;
		eggCount.text="X"+GameR.propManager.getDecoy().getCount();
		
		// Health is scaled by the player's bcf into the slider value; the label shows whole health
		// points.
		bloodSlider.sliderValue=PlayerRManager.player.blood*PlayerRManager.player.bcf;
		bloodLabel.text=""+(int)PlayerRManager.player.blood;
		gCount.text="X"+GameR.propManager.getCurSelectedGrenades().count;
		
		GameMode curMode=GameR.modeManager.curMode;
		// Zombie mode sums the targets and kills of all three enemy kinds. For example, needed
		// 10+5+1=16 and killed 8 shows "8/16" with the slider at 0.5.
		if(curMode==GameMode.ZombieMode){
			int tGCount= BFAndZombieModeManager.needKillGangstersCount+
				BFAndZombieModeManager.needKillZombiesCount+
				BFAndZombieModeManager.needKillBossesCount;
			
			int tCCount=BFAndZombieModeManager.gkilledCount
				+BFAndZombieModeManager.zkilledCount
				+BFAndZombieModeManager.bkilledCount;
			
			killCount.text=""+tCCount+"/"+tGCount;
			leftSlider.sliderValue=((float)tCCount)/((float)tGCount);
			curLevel.transform.parent.gameObject.SetActive(true);
			curLevel.text=""+BFAndZombieModeManager.curSelectLevel;
			
					
		}
		
		if(GameR.weaponManager.isJujiCurSelectGun()){
			snperIcon.SetActiveRecursively(true);
		}else{
			snperIcon.SetActiveRecursively(false);
		}
		
		// Grenade index 0–2 picks its sprite; any other index falls back to Grenade1.
		switch(GameR.propManager.curSelectedGrenade){
	
			case 0:
				genageSprite.spriteName="Grenade1";
				break;
			case 1:
				genageSprite.spriteName="Grenade2";
				break;
			case 2:
				genageSprite.spriteName="Grenade3";
				break;
			default:
				genageSprite.spriteName="Grenade1";
				break;
		}
		
		
	}
	
	public void PlayBtnResponse(){
		// All buttons are ignored while the player is in the RUN state.
		if(PlayerRManager.playerRManager.playerState==PlayerState.RUN){
			return;
		}
		string btnName=BtnClick.btnname;
		Debug.Log(btnName);
		if("Reload".Equals(btnName)){
			if(PlayerRManager.playerRManager){
				PlayerRManager.playerRManager.ReloadGun(true);
			}
		}else if("Sniper".Equals(btnName)){
			if(PlayerRManager.playerRManager){
				BtnClick.bPlayBtn=false;
				
				GamePlayR.gameSoundResPlay.SwitchShotSound();
				PlayerRManager.playerRManager.DoSniper();
			}
		}else if("Pause".Equals(btnName)){
			PauseUI.pauseUIScript.ShowQPause();
		}else if("Jump".Equals(btnName)){
			if(PlayerRManager.playerRManager){
				PlayerRManager.playerRManager.Jump();
			}
		}else if("Crouch".Equals(btnName)){
			if(PlayerRManager.playerRManager){
				PlayerRManager.playerRManager.DoHide();
			}
		}else if("SwitchGun".Equals(btnName)){
			
			// Outside sniper and knife modes, switching goes from the bomb back to the main gun,
			// or toggles between the main and sub guns. In those modes it alternates between the
			// bomb and the sub gun.
			PlayerRManager.playerRManager.switchSightOrNo2();
			
			if(GameR.weaponManager.getCurSelectedGun()==(int)GUNS.BOMB){
				if(GameR.modeManager.curMode==GameMode.SniperMode
				||GameR.modeManager.curMode==GameMode.KnifeMode){
					GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedSubGun());
				}else{
					GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedMainGun());
				}
			}else{
				if(GameR.modeManager.curMode==GameMode.SniperMode
				||GameR.modeManager.curMode==GameMode.KnifeMode){
					GameR.weaponManager.SwitchWeapon((int)GUNS.BOMB);
				}else{
					if(GameR.weaponManager.isMainGunCurSelectGun()){
						GameR.weaponManager.SwitchWeapon(PlayerRManager.player.curSelectedSubGun);
					}else{
						GameR.weaponManager.SwitchWeapon(PlayerRManager.player.curSelectedMainGun);
					}
					
				}
			}
			
			updatePlayData();
			
		}else if("Clips".Equals(btnName)){
			if(GameR.weaponManager.getCurSelectedGun()!=(int)GUNS.BOMB){
				WeaponR weapon=GameR.weaponManager.GetCurSelectWeapon();
				int price=weapon.getClipPrice();
				// Shop.Buy returns the quantity bought; zero means nothing was bought and nothing
				// changes.
				int result=Shop.Buy(5,price)	;
				if(result!=0){
					weapon.setClips(weapon.getClips()+result,false);
					Debug.Log("clips:"+weapon.getClips());
					updatePlayData();
				}
			}else{
				PropR grenade=GameR.propManager.getCurSelectedGrenades();
				int result=Shop.Buy(5,grenade.getPrice())	;
				if(result!=0){
					grenade.setCount(grenade.getCount()+result,false);
					updatePlayData();
				}
				
			}
		}else if("Medical".Equals(btnName)){
			PropR prop=GameR.propManager.getMedical();
			PlayerR player=PlayerRManager.player;
			if(prop.getCount()>0){
				
				// At full health the kit is not used and the labels are not refreshed.
				if(player.blood>=player.fullBlood){
					return;
				}
				
				Debug.Log("player.blood:"+player.blood);
				BtnClick.bPlayBtn=false;
				
				GameSoundResPlayR.gameSoundResPlayR.DrinkMedkitSound();
				
				// Heals 40, clamped to full. For example, 80 health with a full value of 100 gives
				// 120, which becomes 100, and one kit is spent.
				player.setBlood(player.blood+40);
				if(player.blood>player.fullBlood){
					player.setBlood(player.fullBlood);
				}
				prop.setCount(prop.getCount()-1,false);
			}else{
				int result=Shop.Buy(5,prop.getPrice());
				if(result!=0){
					prop.setCount(prop.getCount()+result,false);
				}
				
			}
			updatePlayData();
			
			
		}else if("Grenade".Equals(btnName)){
			PropR grenade=GameR.propManager.getCurSelectedGrenades();
			
			if(grenade.count>0){
				PlayerRManager.playerRManager.ThrowGrenade();
				updatePlayData();
			}else{
				int result=Shop.Buy(5,grenade.getPrice());
				if(result!=0){
					grenade.setCount(grenade.getCount()+result,false);
					updatePlayData();
				}
			}
			
		}else if("Decoy".Equals(btnName)){
			PropR prop =GameR.propManager.getDecoy();
			if(prop.getCount()<=0){
				
				int result=Shop.Buy(5,prop.getPrice());
				if(result!=0){
					prop.setCount((prop.getCount()+result),false);
					updatePlayData();
				}
			}else{
				
				// While the decoy is cooling down, only a message is shown. Otherwise the cooldown
				// restarts at the press.
				if(Time.time-eggStartCoolTime<=eggCoolTime){
					ShowMessage.msg.showMsg(GameStringR.eCooling);
					return;
				}
				eggStartCoolTime=Time.time;
				
				if(!Egg.bHasEgg){
					var playT=PlayerRManager.player.playerController.transform;
					var euler=playT.eulerAngles;
					// Pitch and roll are zeroed, so the decoy spawns level along the player's
					// heading and is pushed forward with force 2500.
					euler.z=euler.x=0;
					var egg=Instantiate(prop.pref,playT.position,Quaternion.Euler(euler.x,euler.y,euler.z)) as GameObject;
					egg.rigidbody.AddForce(egg.transform.forward*2500);
					prop.setCount(prop.getCount()-1,false);
					Egg.liveTime=10;
					updatePlayData();
				}
			}
		}else if("RecommandWP".Equals(btnName)){
			
			TJWpUI.tJWpUIScript.ShowRecommandWp(curTjWeapon);	
			
		}else if("NewGift".Equals(btnName)){
			NewPGiftUI.newpGiftUIScript.ShowNewPGiftUI(true);
		}else if("ToLeft".Equals(btnName)){
			
			PlayerRManager.playerRManager.ToLeft();
			
		}else if("ToRight".Equals(btnName)){
			
			PlayerRManager.playerRManager.ToRight();
			
		}
		
		
	}
	
	/// <summary>
	/// Equips the recommended weapon, then picks the next recommendation.
	/// </summary>
	public void UnlockWeaponCallback(){
		GameR.weaponManager.SwitchWeapon(curTjWeapon);
		
		ShowTjWeapon();
	}
	
	public void ShowTjWeapon(){
		curTjWeapon=WeaponRecommend.getRecommendWeaponIndex();
		// An index of -1 means there is nothing to recommend, so the panel is hidden.
		if(curTjWeapon!=-1){
			tjWpSprite.transform.parent.gameObject.SetActive(true);
			tjWpSprite.spriteName=GameR.weaponManager.GetWeapon(curTjWeapon).spriteName;
			// Reuses the "ak"-based ratio so every weapon icon keeps the same scale relative to
			// its atlas size.
			tjWpSprite.width=(int)(tjWpScaleX*tjWpSprite.atlas.GetSprite(tjWpSprite.spriteName).width);
			tjWpSprite.height=(int)(tjWpScaleY*tjWpSprite.atlas.GetSprite(tjWpSprite.spriteName).height);
		}else{
			tjWpSprite.transform.parent.gameObject.SetActive(false);
		}
	}
	
	
	public void ShowMainAndSubWp(){
		
		mainGun.spriteName=GameR.weaponManager.GetWeapon(GameR.weaponManager.getCurSelectedMainGun()).spriteName;
		mainGun.width=(int)(tjWpScaleX*mainGun.atlas.GetSprite(mainGun.spriteName).width);
		mainGun.height=(int)(tjWpScaleY*mainGun.atlas.GetSprite(mainGun.spriteName).height);
		
		subGun.spriteName=GameR.weaponManager.GetWeapon(GameR.weaponManager.getCurSelectedSubGun()).spriteName;
		subGun.width=(int)(tjWpScaleX*subGun.atlas.GetSprite(subGun.spriteName).width);
		subGun.height=(int)(tjWpScaleY*subGun.atlas.GetSprite(subGun.spriteName).height);
	}
	
	
	public void ShowPlay(bool bShow){
		if(bShow){
			GameR.SetGameState(GameState.GAMEPLAY);
			// The yd panel shows only while ydcount is under 2, and hides itself after 8 s.
			if(GameR.gameManager.ydcount>=2){
				ydPanel.SetActive(false);
			}else{
				ydPanel.SetActive(true);
				Invoke("HideYDPanel",8);
			}
			playUI.SetActive(true);
			sniperShot.SetActive(false);
			
			eggCoolTime=GameR.propManager.getDecoy().getPower();
			gCoolTime=GameR.propManager.getCurSelectedGrenades().getPower();
			// Rates are reciprocals, so each overlay drains from 1 to 0 over exactly its cooldown.
			// For example, a power of 20 gives a rate of 0.05.
			eggCoolRate=1/eggCoolTime;
			gCoolRate=1/gCoolTime;
			
			// The decoy cooldown overlay is shown only in zombie mode.
			if(GameR.modeManager.curMode==GameMode.ZombieMode){
				eggCool.transform.parent.gameObject.SetActive(true);
			}else{
				eggCool.transform.parent.gameObject.SetActive(false);
			}
			
			ShowTjWeapon();
			ShowMainAndSubWp();
			
			//此处要把所有的按键刷新一下
			updatePlayData();
		}else{
			playUI.SetActive(false);
			
		}
		
	}
	
	
	public void PlayBlood(){
		blood.gameObject.SetActive(true);
		blood.ResetToBeginning();
		blood.Play();
		Debug.Log("PlayBlood");
	}
	
	public void HideYDPanel(){
		ydPanel.SetActive(false);
	}
	
	public void DoCameraFovS(){
		// Slider moves under 0.05 are ignored. Otherwise the view spans 37 above fovmin; for
		// example, a slider value of 0.5 gives fovmin+18.5.
		if(Mathf.Abs(preCameraFovSV-cameraFovS.sliderValue)>=0.05f){
			GameR.fov=cameraFovS.sliderValue*37+GameR.fovmin;
			preCameraFovSV=cameraFovS.sliderValue;
			Camera.mainCamera.fov=GameR.fov;
		}
	}
	
	
	public void ShowCombo(int icombo){
		combo.gameObject.SetActive(true);
		combo.text="Combo "+icombo;
		// The multiplier label appears only from a combo of 2 upward.
		if(icombo>=2){
			X.transform.parent.gameObject.SetActive(true);
			X.text="X"+icombo;
		}
		// Cancelling the pending hide makes each new combo stay visible for the full COMBOTIME
		// after the latest hit.
		CancelInvoke("HideCombo");
		Invoke("HideCombo",BFAndZombieModeManager.COMBOTIME);
	}
	
	public void HideCombo(){
		combo.gameObject.SetActive(false);
		X.transform.parent.gameObject.SetActive(false);
	}
	
	public void ShowLeftRightMoveUI(bool bShow){
		
		leftRightMoveUI.SetActive(bShow);
		
		
	}
}
