/*
 * Bottom tab bar for the four pages, reached through the static aeswComm. Showing the bar opens
 * the weapon tab. A tab click passes the pressed button's name from BtnClick into ShowCommBtn,
 * which hides every page before showing the chosen one. The weapon and shop cases set the game
 * state here, while the equip and attribute pages set it in their own Show methods.
 */
using UnityEngine;

//属性/装备/商店/武器 页面底部的选项栏
public class AESWComm : MonoBehaviour {

	public static AESWComm aeswComm;

	public GameObject aeswCommObj;

	void Awake () {
		aeswComm = this;
	}
	
	//显示时打开武器页面, 隐藏时关闭所有页面
	public void ShowAESWComm(bool bShow) {
		aeswCommObj.SetActive(bShow);
		if(bShow) {
			ShowCommBtn("0Weapon");
		}else {
			HidePages();
		}
	}
	
	void HidePages() {
		WeaponUI.weaponUIScript.ShowWeapon(false);
		EquipUI.equipUIScript.ShowEquip(false);
		ShopUI.shopUIScript.ShowShop(false);
		AttributeUI.attributeUIScript.ShowAttribute(false);
	}
	
	public void ShowCommBtn(string btnName) {
		HidePages();
		// A name that matches no case leaves all four pages hidden.
		switch(btnName) {
			case "0Weapon":
				WeaponUI.weaponUIScript.ShowWeapon(true);
				GameR.SetGameState(GameState.WEAPON);
				break;
			case "1Equip":
				EquipUI.equipUIScript.ShowEquip(true);
				break;
			case "2Shop":
				ShopUI.shopUIScript.ShowShop(true);
				GameR.SetGameState(GameState.SHOP2);
				break;
			case "3Nature":
				AttributeUI.attributeUIScript.ShowAttribute(true);
				break;
		}
	}
	
	public void AESWCommResponse() {
		ShowCommBtn(BtnClick.btnname);
	}
}
