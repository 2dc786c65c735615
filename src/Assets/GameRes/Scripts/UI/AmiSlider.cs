/*
 * Turns slider value 0..1 into a z rotation of -20..20 degrees on the thumb; 0.5 gives 0. During
 * gameplay, each change in value also moves the thumb's x onto a curve of its y: x = 40 -
 * 0.0017993*y*y, so y = 100 gives about 22.
 */
using UnityEngine;

public class AmiSlider : MonoBehaviour {
	public Transform thumb; 
	public UISlider slider;
	static float amiValue = 20;
	float myValue;
	
	// Use this for initialization
	void Start () {
		myValue = slider.value;
		float value = (slider.value * 40 -20);
		thumb.localEulerAngles = new Vector3(thumb.localEulerAngles.x,thumb.localEulerAngles.y,value);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameR.gameState != GameState.GAMEPLAY){
			return;
		}
		if(myValue != slider.value)
		{
			float amiValue = slider.value * 40 -20;
			float x = -0.0017993f * thumb.localPosition.y * thumb.localPosition.y +40f;
			Vector3 vec ;
			vec.x = x;
			vec.y = thumb.localPosition.y;
			vec.z = 0;
			thumb.localPosition = vec;
			
			vec.x = thumb.localEulerAngles.x; 
			vec.y = thumb.localEulerAngles.y;
			vec.z = amiValue;
			thumb.localEulerAngles = vec;
			myValue = slider.value;
		}
	}
}
