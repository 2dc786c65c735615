/*
 * Runs the recommended-weapon popup. ShowRecommandWp saves the game state, enters WPTJ and fills
 * in the weapon's name, icon and price. The Unlock button either opens Android payment, which
 * calls back UnlockWeaponCallback2 by name, or buys with coins. Both paths equip the weapon and
 * close the popup, which reopens the play HUD.
 */
using UnityEngine;

public class TJWpUI : MonoBehaviour {
	public GameObject tJWpUI;
	public UILabel gunName;
	public UISprite gunSprite;
	public UILabel price;
	
	private int curTjWeapon;
	private float wpScaleX;
	private float wpScaleY;
	
	private GameState preState;
	
	public static TJWpUI tJWpUIScript;
	// Use this for initialization
	void Start () {
		tJWpUIScript=this;
		tJWpUI.SetActive(false);
		// Display-to-atlas ratio taken from the "m4hero" sprite, used to scale every weapon icon
		// consistently.
		wpScaleX=gunSprite.localSize.x/gunSprite.atlas.GetSprite("m4hero").width;
		wpScaleY=gunSprite.localSize.y/gunSprite.atlas.GetSprite("m4hero").height;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TJWpBtnResponse(){
		string btnName=BtnClick.btnname;
		if("OK".Equals(btnName)){
			
			CloseRecommandUI();
			
		}else if("Unlock".Equals(btnName)){
			
			string payItem=GameR.weaponManager.getPayItemName((GUNS)curTjWeapon);
			
			// A pay item name means real-money payment; without one, a coin purchase of one unit
			// must succeed before the weapon is activated and equipped.
			if(payItem!=null){
				U3dCallAndroid.openPay(payItem,gameObject,"UnlockWeaponCallback2");
				
			}else{
			
			WeaponR weapon=GameR.weaponManager.GetWeapon(curTjWeapon);
			
			if(Shop.Buy(1,weapon.price)>0){
				weapon.setActive(true,false);
				GameR.weaponManager.SwitchWeapon(curTjWeapon);
				CloseRecommandUI();
			}
			}
		}
		
	}
	
	//推荐武器
	public void ShowRecommandWp(int twp){
		tJWpUI.SetActive(true);
		
		// The previous state is stored in preState before the popup switches the state to WPTJ.
		preState=GameR.gameState;
		GameR.SetGameState(GameState.WPTJ);
		
		//推荐武器
		curTjWeapon=twp;
		WeaponR weapon=GameR.weaponManager.GetWeapon(curTjWeapon);
		
		gunName.text=weapon.name;
		gunSprite.spriteName=weapon.spriteName;
		
		gunName.transform.parent.gameObject.SetActive(true);
		
		string payItem=GameR.weaponManager.getPayItemName((GUNS)curTjWeapon);
		
		
		gunSprite.width=(int)(wpScaleX*gunSprite.atlas.GetSprite(gunSprite.spriteName).width);
		gunSprite.height=(int)(wpScaleY*gunSprite.atlas.GetSprite(gunSprite.spriteName).height);
		
		// Weapons without a pay item show a coin price; the others show the rmb price with the
		// yuan label.
		if(GameR.weaponManager.getPayItemName((GUNS)curTjWeapon)==null){
			price.text=""+weapon.price+GameStringR.coins;
		}else{
			price.text=""+weapon.rmb+GameStringR.yuan;
		}
	}
	
	public void UnlockWeaponCallback2(){
		GameR.weaponManager.SwitchWeapon(curTjWeapon);
		CloseRecommandUI();
	}
	
	private void CloseRecommandUI(){
		tJWpUI.SetActive(false);
		// ShowPlay(true) restores the GAMEPLAY state and refreshes the HUD.
		PlayUI.playUIScript.ShowPlay(true);
	}
}
