/*
 * Copies whether this control is held down into a static flag.
 */
using UnityEngine;

public class AmiSliderButton : MonoBehaviour {

	public static  bool bAmiSlider = false;
	public void OnPress(bool bPress){
		if(bPress){
			bAmiSlider = true;
		}else{
			bAmiSlider = false;
		}
	}
}
