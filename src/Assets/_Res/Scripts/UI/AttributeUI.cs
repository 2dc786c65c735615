/*
 * Shows or hides the attribute page through the static attributeUIScript. Only showing it sets the
 * game state to Attribute.
 */
using UnityEngine;

//属性界面
public class AttributeUI : MonoBehaviour {

	public static AttributeUI attributeUIScript;

	public GameObject attributeObj;

	void Awake () {
		attributeUIScript = this;
	}
	
	public void ShowAttribute(bool bShow) {
		if(bShow) {
			attributeObj.SetActive(true);
			GameR.SetGameState(GameState.Attribute);
		}else {
			attributeObj.SetActive(false);
		}
	}
}
