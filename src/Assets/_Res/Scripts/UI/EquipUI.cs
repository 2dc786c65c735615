/*
 * Shows or hides the equip page through the static equipUIScript. Only showing it switches the
 * game state to EQUIP.
 */
using UnityEngine;

//装备界面
public class EquipUI : MonoBehaviour {

	public static EquipUI equipUIScript;

	public GameObject equipObj;

	void Awake () {
		equipUIScript = this;
	}
	
	public void ShowEquip(bool bShow) {
		if(bShow) {
			equipObj.SetActive(true);
			GameR.SetGameState(GameState.EQUIP);
		}else {
			equipObj.SetActive(false);
		}
	}
}
