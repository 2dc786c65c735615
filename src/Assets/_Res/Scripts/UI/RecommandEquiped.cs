/*
 * Shows or hides the recommended-equipment page through the static recommandEquipedScript. Showing
 * it sets the game state to RECOMMANDEQUIPED, while hiding leaves the game state unchanged.
 */
using UnityEngine;

//推荐装备界面
public class RecommandEquiped : MonoBehaviour {

	public static RecommandEquiped recommandEquipedScript;

	public GameObject recommandEquipedObj;

	void Awake () {
		recommandEquipedScript = this;
	}
	
	public void ShowRecommandEquiped(bool bShow) {
		if(bShow) {
			recommandEquipedObj.SetActive(true);
			GameR.SetGameState(GameState.RECOMMANDEQUIPED);
		}else {
			recommandEquipedObj.SetActive(false);
		}
	}
}
