/*
 * At Awake, rescales every GUITexture tagged "GUI" from an 800 by 480 layout to the screen size.
 * It keeps the two scale factors in static fields for other scripts to read.
 */
using UnityEngine;

public class AdjustGui : MonoBehaviour {

	
	public static float xScale;
	public  static float yScale ;
	
	// Use this for initialization
	void Awake () {
		
		xScale = Screen.width/800.0f ;
		yScale = Screen.height/480.0f ;
		
		
		
		
		GameObject[] uis = GameObject.FindGameObjectsWithTag("GUI");
		foreach (GameObject ui in uis) {
			GUITexture guiTexture = ui.GetComponent<GUITexture>();
			
			if(guiTexture){
				AdjustGuiTexture(guiTexture);	
			}
				
		}
		
	}
	
	void Update () {
		
	}
	
	
	void AdjustGuiTexture(GUITexture guiTexture){
		
		Rect rect = guiTexture.pixelInset;
		
		bool bArm = guiTexture.name.StartsWith("Arm");
		
		// Square textures, and those named starting with "Arm", scale height by the horizontal
		// factor so they keep their shape.
		if(rect.width == rect.height||bArm){
			rect.height*=xScale;//让按钮形状不变
		}else {
			rect.height*=yScale;
		}
		
		rect.x*=xScale;
		rect.y*=yScale;
		rect.width*=xScale;
		if(rect.width<1){
			rect.width = 1;
		}
		if(rect.height<1){
			rect.height = 1;
		}
		guiTexture.pixelInset = rect;
		
	}
	
	
}
