/*
 * Handles shop purchases. ShopBtnResponse reads the clicked button's name from BtnClick.btnname
 * and turns a "buy" name into a pack number. When Shop.Buy accepts that pack's price, it adds
 * fixed counts of grenades, gloves, armor, decoys and medical items through GameR.propManager and
 * selects the bought tier. Awake publishes this instance in a static field that OnDestroy clears,
 * and ShowShop only toggles the shop panel.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour {

	public static ShopUI shopUIScript;

	public GameObject shopObj;

	// Use this for initialization
	void Awake () {
		ShopUI.shopUIScript = this;				
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShopBtnResponse() {
		string curBtnName = BtnClick.btnname;
		// Names that don't start with "buy" are ignored. For the rest, what follows "buy" must be
		// an integer or int.Parse throws: "buy3" gives pack 3, while "buyX" raises a
		// FormatException.
		if(curBtnName.StartsWith("buy")) {
			int curBtnNameIndex = int.Parse(curBtnName.Replace("buy",string.Empty));
			// Only packs 1 to 4 do anything; any other number falls through without charging.
			// Pricier packs select a higher tier: pack 1 costs 20000 for tier 2, pack 2 costs
			// 15000 for tier 1, and packs 3 and 4 both use tier 0.
			switch(curBtnNameIndex) {
				case 1:
				// A return above zero counts as a completed purchase. Otherwise nothing is added
				// and the current selections stay as they were.
				if(Shop.Buy(1,20000)>0) {
					PropR grenade = GameR.propManager.getGrenade(2);	
					grenade.setCount(grenade.count+10,false);
					GameR.propManager.setCurSelectedGrenade(2);
					
					PropR glove = GameR.propManager.getGlove(2);	
					glove.setCount(glove.count+5,false);
					GameR.propManager.setCurSelectedGlove(2);
					
					PropR armor = GameR.propManager.getArmor(2);	
					armor.setCount(armor.count+5,false);
					GameR.propManager.setCurSelectedArmor(2);
					
					PropR decoy = GameR.propManager.getDecoy();	
					decoy.setCount(decoy.count+5,false);
					
					PropR medical = GameR.propManager.getMedical();	
					medical.setCount(medical.count+10,false);				
				}
				break;
				case 2:
				if(Shop.Buy(1,15000)>0) {
					PropR grenade = GameR.propManager.getGrenade(1);	
					grenade.setCount(grenade.count+10,false);
					GameR.propManager.setCurSelectedGrenade(1);
					
					PropR glove = GameR.propManager.getGlove(1);	
					glove.setCount(glove.count+5,false);
					GameR.propManager.setCurSelectedGlove(1);
					
					PropR armor = GameR.propManager.getArmor(1);	
					armor.setCount(armor.count+5,false);
					GameR.propManager.setCurSelectedArmor(1);
					
					PropR decoy = GameR.propManager.getDecoy();	
					decoy.setCount(decoy.count+5,false);
					
					PropR medical = GameR.propManager.getMedical();	
					medical.setCount(medical.count+10,false);					
				}
				break;
				case 3:
				if(Shop.Buy(1,10000)>0) {
					PropR grenade = GameR.propManager.getGrenade(0);	
					grenade.setCount(grenade.count+10,false);
					GameR.propManager.setCurSelectedGrenade(0);
					
					PropR glove = GameR.propManager.getGlove(0);	
					glove.setCount(glove.count+5,false);
					GameR.propManager.setCurSelectedGlove(0);
					
					PropR armor = GameR.propManager.getArmor(0);	
					armor.setCount(armor.count+5,false);
					GameR.propManager.setCurSelectedArmor(0);
					
					PropR decoy = GameR.propManager.getDecoy();	
					decoy.setCount(decoy.count+5,false);
					
					PropR medical = GameR.propManager.getMedical();	
					medical.setCount(medical.count+10,false);					
				}
				break;
				case 4:
				// Same tier as pack 3 at half the price, with smaller counts: 5 grenades, 2
				// gloves, 2 armor, 2 decoys and 5 medical items instead of 10, 5, 5, 5 and 10.
				if(Shop.Buy(1,5000)>0) {
					PropR grenade = GameR.propManager.getGrenade(0);	
					grenade.setCount(grenade.count+5,false);
					GameR.propManager.setCurSelectedGrenade(0);
					
					PropR glove = GameR.propManager.getGlove(0);	
					glove.setCount(glove.count+2,false);
					GameR.propManager.setCurSelectedGlove(0);
					
					PropR armor = GameR.propManager.getArmor(0);	
					armor.setCount(armor.count+2,false);
					GameR.propManager.setCurSelectedArmor(0);
					
					PropR decoy = GameR.propManager.getDecoy();	
					decoy.setCount(decoy.count+2,false);
					
					PropR medical = GameR.propManager.getMedical();	
					medical.setCount(medical.count+5,false);					
				}
				break;				
			}
		}
	}
	
	public void ShowShop(bool bShow) {
		if(bShow) {
			shopObj.SetActive(true);
		}else {
			shopObj.SetActive(false);
		}
	}
	
	void OnDestroy() {
		shopUIScript = null;
		print("Weapon UI Destroy");
	}
}
