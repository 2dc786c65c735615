/*
 * Shows a loading bar while a scene loads in the background with activation held back. Each show
 * method sets the PROGRESS state and starts a coroutine that stores the load operation in
 * GameR.async. OnGUI copies its progress to the slider. Once progress reaches 0.9 or the load is
 * done, it fills the bar and schedules CompleteSlider after 0.1 seconds, which lets the scene
 * activate.
 */
using UnityEngine;
using System.Collections;

public class ProgressUI : MonoBehaviour {
	
	
	
	
	public GameObject progressUI;
	
	public static ProgressUI progressUIScript;
	
	public UISlider slider;
	
	public static string LScene = "map";
	// Use this for initialization
	void Start () {
		progressUI.SetActive(false);
		
		progressUIScript = this;
	}
	
	
	
	
	void OnGUI (){
		
		
		if(progressUI.activeSelf){
			slider.value = GameR.async.progress;
			
			if(GameR.async.progress>=0.9f|| GameR.async.isDone){
				Invoke("CompleteSlider", 0.1f);
				slider.value = 1;
			}
		}
		
	}
	
	public void CompleteSlider(){		
		GameR.async.allowSceneActivation = true;
	}

	
	// Update is called once per frame
	void Update () {

	}
	
	public void ShowProgressUI(){
		GameR.SetGameState(GameState.PROGRESS);
		progressUI.SetActive(true);
		
		StartCoroutine(loadPlayScene());
	}
	
	public void ShowProgressUILoadPlayScene(){
		GameR.SetGameState(GameState.PROGRESS);
		progressUI.SetActive(true);
		
		
		StartCoroutine(loadPlayScene()); 
	}
	
	public void ShowProgressUIloadUIScene(){
		GameR.SetGameState(GameState.PROGRESS);
		progressUI.SetActive(true);
		
		
		StartCoroutine(loadUIScene()); 
	}
	
	IEnumerator loadUIScene(){
		
		
		LScene = "UI";
		
		Debug.Log(LScene);
		
		
		GameR.async = Application.LoadLevelAsync(LScene);
		GameR.async.allowSceneActivation = false;
		
		
		
		
		yield return GameR.async;
		
	}
	
	IEnumerator loadPlayScene(){
		// Play scenes are named "map" plus the current map index; for example index 2 loads
		// "map2".
		LScene = "map"+GameR.mapManager.curMapIndex;
		Debug.Log(LScene);
		
		GameR.async = Application.LoadLevelAsync(LScene);
		GameR.async.allowSceneActivation = false;

		yield return GameR.async;
	}
}
