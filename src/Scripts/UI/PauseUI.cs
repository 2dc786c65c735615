/*
 * Pause menu. ShowQPause records the game state, switches to PAUSE, opens the panel and sets the
 * sound icon; PauseBtnResponse handles Continue, Music and Quit by button name.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour {
	public GameObject qPause;
	
	public UISlider sensitivity;
	
	private GameState preState;

    public TweenScale ts;
	public static PauseUI pauseUIScript;
	public static string LScene = "UI";
	// Use this for initialization
	void Start () {
		pauseUIScript = this;
		qPause.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShowQPause(){
        ts.ResetToBeginning();
        ts.Play();
        // The slider holds sensitivity minus 0.1, so 0.6 shows as 0.5; Continue and Quit add the
        // 0.1 back.
        sensitivity.sliderValue = GameR.sensitivityValue - 0.1f;
        preState = GameR.gameState;
		GameR.SetGameState(GameState.PAUSE);
		
		qPause.SetActiveRecursively(true);
        // The tween is played in reverse when sound is on and forward when it is off, so its end
        // pose shows the current setting.
        if (GameR.bSound)
        {
            tween.ResetToBeginning();
            tween.PlayReverse();
        }
        else
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
	}

    public UITweener tween;
	
	public void OnSensitivityQPause(){
		GameR.sensitivityValue = 0.1f + sensitivity.sliderValue;
	}
	
	public void PauseBtnResponse(){
		string str = BtnClick.btnname;
		// Hides the panel, saves sensitivity and shows the play UI again.
		if("ContinueButton".Equals(str)){
			qPause.SetActiveRecursively(false);
			GameR.SetSensitivityValue(sensitivity.sliderValue + 0.1f);
			PlayUI.playUIScript.ShowPlay(true);
			BtnClick.bPlayBtn = false;
			GameSoundResPlayR.gameSoundResPlayR.PlayBack();
		}
        else if ("MusicBottom".Equals(str)){
			GameR.bSound = !GameR.bSound;
            if (GameR.bSound)
            {
                tween.ResetToBeginning();
                tween.PlayReverse();
            }
            else
            {
                tween.ResetToBeginning();
                tween.PlayForward();
            }
		}
		else if("QuitButton".Equals(str)){
			// Clears the scene objects, effects and map before the progress screen loads the UI
			// scene.
			GameR.gameManager.AddYDCount();
			GameR.gameManager.ClearAll();
			GameR.gameManager.ClearEffect();
			GameR.gameManager.ClearMap();
			qPause.SetActiveRecursively(false);
			GameR.SetSensitivityValue(sensitivity.sliderValue + 0.1f);
			
			ProgressUI.progressUIScript.ShowProgressUIloadUIScene();
		}
	}
}
