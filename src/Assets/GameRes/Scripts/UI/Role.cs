/*
 * Runs the character panel through the static roleScript. ShowRole(true) shows the background,
 * replays the tweens and enters the ROLE state. It then fills the prop slots, the equipped main
 * and sub guns and the player attributes from PlayerRManager.player and the weapon and prop
 * managers. RoleResponse routes the buttons: "Plus" opens the defense upgrade dialog, the swap
 * buttons go to the Pre panel, and the item buttons open Pre's item view on the matching slot.
 */
using UnityEngine;

public class Role : MonoBehaviour {
	public static Role roleScript;
	public UITweener[] tweens;
	public Transform roleObj;
	public UILabel natureName;
	public UISlider natureValue;
	public UILabel maxLabel;
	public UILabel curLabel;
	
	public UISprite[] propSprites;
	public UISprite mainSprite;
	public UILabel mainName;
	public GameObject[] mainStars ;
	public UILabel mainLv ;
	public UISprite subSprite;
	public UILabel subName;
	public GameObject[] subStars ;
	public UILabel subLv ;
	public UILabel mixedLevel ;
	public UISlider mixedLevelProcess ;
	public UILabel exp ;
	public UISlider expSlider ;
	public UILabel defense ;
	public UISlider defenseSlider ;
	public UILabel killG ;
	public UILabel killZ ;
	public UILabel killB ;
	public UILabel killHeadshot ;
	
	
	void Awake () {
		roleScript = this;
	}
	
	public void ShowRole(bool bShow){
		if(bShow){
			BackG.bgScrpit.ShowBG(true);
			roleObj.gameObject.SetActive(true);
			TweenPlay();
			GameR.SetGameState(GameState.ROLE);
			ShowProps();
			ShowMainAndSubGun();
			ShowAttributes();
		}else{
			roleObj.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Both the level-progress bar and the exp bar show mixedLevelProcess. The exp label prints it
	/// as a whole percent: 0.374 becomes "37/100".
	/// </summary>
	public void ShowAttributes(){
		mixedLevel.text = ""+ PlayerRManager.player.mixedLevel;
		mixedLevelProcess.value = PlayerRManager.player.mixedLevelProcess;
		defense.text = "" + PlayerRManager.player.deflevel;
		defenseSlider.value = PlayerRManager.player.deflevelUpgrade;
		killG.text = ""+ PlayerRManager.player.SGKills;
		killZ.text = ""+ PlayerRManager.player.SZKills;
		killB.text = ""+ PlayerRManager.player.SBKills;
		killHeadshot.text = ""+ PlayerRManager.player.SHeadShots;
		expSlider.value = PlayerRManager.player.mixedLevelProcess;
		exp.text =  (int)(expSlider.value*100) + "/100";
	}

	/// <summary>
	/// Each gun lights its first LV of five stars; the main gun and the sub gun are read by their
	/// stored selected ids.
	/// </summary>
	public void ShowMainAndSubGun(){
		WeaponR wpR = GameR.weaponManager.GetWeapon(PlayerRManager.player.curSelectedMainGun);
		mainSprite.spriteName = wpR.spriteName;
		mainName.text = wpR.name;
		for(int i=0;i<5;i++){
			if(i<wpR.LV){
				mainStars[i].SetActive(true);
			}else{
				mainStars[i].SetActive(false);
			}
		}
		mainLv.text ="LV."+ wpR.LV;
		
		wpR = GameR.weaponManager.GetWeapon(PlayerRManager.player.curSelectedSubGun);
		subSprite.spriteName = wpR.spriteName;
		subName.text = wpR.name;
		for(int i=0;i<5;i++){
			if(i<wpR.LV){
				subStars[i].SetActive(true);
			}else{
				subStars[i].SetActive(false);
			}
		}
		subLv.text ="LV."+ wpR.LV;
	}

	/// <summary>
	/// The five slots are fixed in order: grenades, armor, gloves, medical, decoy. A slot is hidden
	/// when its count is zero or less, so propSprites needs at least five entries.
	/// </summary>
	public void ShowProps(){
		PropR prop;
		prop = GameR.propManager.getCurSelectedGrenades();
		if(prop.count>0){
			propSprites[0].gameObject.SetActive(true);
			propSprites[0].spriteName = prop.spriteName;
		}else{
			propSprites[0].gameObject.SetActive(false);
		}
		
		prop = GameR.propManager.getCurSelectedArmor();
		if(prop.count>0){
			propSprites[1].gameObject.SetActive(true);
			propSprites[1].spriteName = prop.spriteName;
		}else{
			propSprites[1].gameObject.SetActive(false);
		}
		
		prop = GameR.propManager.getCurSelectedGloves();
		if(prop.count>0){
			propSprites[2].gameObject.SetActive(true);
			propSprites[2].spriteName = prop.spriteName;
		}else{
			propSprites[2].gameObject.SetActive(false);
		}
		
		prop = GameR.propManager.getMedical();
		if(prop.count>0){
			propSprites[3].gameObject.SetActive(true);
			propSprites[3].spriteName = prop.spriteName;
		}else{
			propSprites[3].gameObject.SetActive(false);
		}
		
		prop = GameR.propManager.getDecoy();
		if(prop.count>0){
			propSprites[4].gameObject.SetActive(true);
			propSprites[4].spriteName = prop.spriteName;			
		}else{
			propSprites[4].gameObject.SetActive(false);
		}
	}
	
	
	private void TweenPlay(){
		for(int i=0;i<tweens.Length;i++){
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
	
	void Start () {
		
	}
	
	public void RoleResponse(){
		switch(BtnClick.btnName){
		case "Plus":
			// Opens the upgrade dialog over this panel without hiding it; the dialog records ROLE
			// as the state to return to.
			RoleUpdate.updateScript.ShowRoleUpdate(true);
			break;
		case "InsteadMain":
			ShowRole(false);
			Pre.preScript.ShowPre(true);
			break;
		case "InsteadSub":
			ShowRole(false);
			Pre.preScript.ShowPre(true);
			break;
		case "Item1":
			ShowRole(false);
			// The name is rewritten one lower (Item1 becomes Item0) before PreResponse runs. The
			// no-argument call gets nothing else from here, so the static BtnClick.btnName must be
			// set first.
			BtnClick.btnName = "Item0";
			Pre.preScript.ShowPre2(true);
			Pre.preScript.PreResponse();
			break;
		case "Item2":
			ShowRole(false);
			BtnClick.btnName = "Item1";
			Pre.preScript.ShowPre2(true);
			Pre.preScript.PreResponse();
			break;
		case "Item3":
			ShowRole(false);
			BtnClick.btnName = "Item2";
			Pre.preScript.ShowPre2(true);
			Pre.preScript.PreResponse();
			break;
		case "Item4":
			ShowRole(false);
			BtnClick.btnName = "Item3";
			Pre.preScript.ShowPre2(true);
			Pre.preScript.PreResponse();
			break;
		case "Item5":
			ShowRole(false);
			BtnClick.btnName = "Item4";
			Pre.preScript.ShowPre2(true);
			Pre.preScript.PreResponse();
			break;
		default:
			break;
		}
	}
}
