/*
 * Runs the ranking panel through the static rankScript, which is set and hidden in Awake.
 * ShowRank(true) shows the background, replays every tween from its start and enters the RANK
 * state. A "Title1" click swaps which of the country and friend buttons is visible.
 */
using UnityEngine;

public class Rank : MonoBehaviour {
	public static Rank rankScript;
	public Transform rankObj;
	
	
	public UITweener[] tweens;
	public GameObject countryButton;
	public GameObject freindButton;
	
	void Awake () {
		rankScript = this;
		rankScript.ShowRank(false);
	}
	
	public void ShowRank(bool bShow){
		if(bShow){
			BackG.bgScrpit.ShowBG(true);
			rankObj.gameObject.SetActive(true);
			TweenPlay();
			GameR.SetGameState(GameState.RANK);
		}else{
			rankObj.gameObject.SetActive(false);
		}
	}
	
	private void TweenPlay(){
		for(int i=0;i<tweens.Length;i++){
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
	
	public void RankResponse(){
		switch(BtnClick.btnName){
		case "Title1":
			ChangeRank();
			break;
		default:
			break;
		}
	}
	
	private bool isFreind;
	/// <summary>
	/// isFreind starts false, so the first click shows the country button and each later click
	/// alternates.
	/// </summary>
	private void ChangeRank(){
		if(isFreind){
			countryButton.SetActive(false);
			freindButton.SetActive(true);
		}else{
			countryButton.SetActive(true);
			freindButton.SetActive(false);
		}
		isFreind = !isFreind;
	}
}
