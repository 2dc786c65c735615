/*
 * Keeps a static flag true while the upgrade button is held, which upgrade panels poll each frame.
 */
using UnityEngine;

public class UpgradeBtnClick : MonoBehaviour {
	
	public static bool bUpgradeBtnPressed = false;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnPress(bool isPressed) {
		if(isPressed) {
			bUpgradeBtnPressed=true;
		}else {
			bUpgradeBtnPressed=false;
		}
	}
	
	
	public void OnClick() {
		bUpgradeBtnPressed = false;
	}
}
