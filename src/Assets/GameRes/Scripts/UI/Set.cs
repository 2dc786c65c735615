/*
 * Runs the settings panel through the static setScript. ShowSet(true) saves the current state,
 * shows the panel over the cover and enters SET. The stored sensitivity is shown on the slider 0.1
 * lower, so a value of 0.6 shows as 0.5. The sound toggle tween plays in reverse when sound is on
 * and forward when off. "XSprite" closes the panel, restores the state and stores the slider value
 * plus 0.1; "MusicBottom" flips sound and replays the tween.
 */
using UnityEngine;

public class Set : MonoBehaviour {
	public static Set setScript;
	public Transform setObj;
	
	public UITweener tween;
	
	private GameState preSta;
	
	public UISlider sensitivity;
	
	void Awake () {
		setScript = this;
	}
	
	void Start () {
		
	}
	
	public void ShowSet(bool bShow){
		if(bShow){
			preSta = GameR.gameState;
			setObj.gameObject.SetActive(true);
			Cover.coverScript.ShowCover(true);
			GameR.SetGameState(GameState.SET);
			
			sensitivity.value = GameR.sensitivityValue - 0.1f;
			if(GameR.bSound){
				tween.ResetToBeginning();
				tween.PlayReverse();
			}else{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}else{
			setObj.gameObject.SetActive(false);
			Cover.coverScript.ShowCover(false);
			GameR.SetGameState(preSta);
		}
	}
	
	void Update () {
	
	}
	
	public void SetResponse(){
		switch(BtnClick.btnName){
		case "XSprite":
			BtnClick.bPlayBtn = false;
			GameSoundResR.gameSoundRes.PlayBack();
			ShowSet(false);
			// Adds back the 0.1 taken off when the panel opened, so a slider range of 0..1 stores
			// as 0.1..1.1.
			GameR.SetSensitivityValue(sensitivity.value + 0.1f);
			break;
		case "MusicBottom":
			GameR.bSound = !GameR.bSound;
			if(GameR.bSound){
				tween.ResetToBeginning();
				tween.PlayReverse();
			}else{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			break;
		default:
			break;
		}
	}
}
