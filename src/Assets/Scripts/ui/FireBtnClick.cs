/*
 * Holds in a static flag whether the fire button is currently pressed.
 */
using UnityEngine;

//ui控制脚本
public class FireBtnClick : MonoBehaviour {
	
	public static bool bPressedFireBtn = false;
	
	
	public void OnPress(bool isPressed){ 
		if(isPressed){
			bPressedFireBtn = true;
	
		}else{
			bPressedFireBtn = false;
	
		}
		
	}

	public void OnClick(){
		bPressedFireBtn = false;
	}
	
}
