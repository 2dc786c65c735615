/*
 * Copies whether this button is held into a static flag that RoleUpdate's Update checks every
 * frame.
 */
using UnityEngine;

public class UpdateButton : MonoBehaviour {
	public static  bool bUpgradeBtnPressed = false;
	
	public void OnPress(bool bPress){
		if(bPress){
			bUpgradeBtnPressed = true;
		}else{
			bUpgradeBtnPressed = false;
		}
	}
}
