/*
 * Shows transient combat overlays on the HUD: the enemy health bar, a sliding wave banner,
 * headshot, round, warning and win/lose results, each hidden later by a timer or an Invoke. Awake
 * registers the static qdt and computes the screen-scaled motion vectors. Update hides the health
 * bar and wave banner whenever the game leaves GAMEPLAY, and ends them after their display times.
 */
using UnityEngine;

public class QDT : MonoBehaviour {
	
	public UISlider enemyBlood;
	public UISlider enemyBloodS;
	private float showBloodSTime;
	private bool bShowBlood=false;
	
	
	
	
	private float showMsgSTime;
	private bool bShowMsg=false;
	
	public  UILabel wave;
	private bool bShowWave=false;
	private float showWaveSTime;
	private Vector3 moveVec3;
	private Vector3 moveWave;
	private Vector3 preMsgPos;
	private Vector3 preMsgSPos;
	private Vector3 preWavePos;
	public TweenAlpha headShot;
	public TweenPosition rounds;
	
	public UILabel roundCount;
	
	
	public TweenAlpha warning;
	
	
	public GameObject resultWin;
	
	public UITweener[] winTweeners;
	
	public GameObject resultLost;
	
	public UITweener[] lostTweeners;
	
	public static QDT qdt;
	
	public void ShowResult(bool bShow,bool bWin){
		if(bShow){
			// Showing restarts the chosen set of tweeners from the beginning. Hiding only plays
			// that set in reverse and leaves the panels active.
			if(bWin){
				resultWin.SetActive(true);
				resultLost.SetActive(false);
				
				foreach(UITweener win in winTweeners){
					win.ResetToBeginning();
					win.PlayForward();
				}
			}else{
				resultWin.SetActive(false);
				resultLost.SetActive(true);
				
				foreach(UITweener lost in lostTweeners){
					lost.ResetToBeginning();
					lost.PlayForward();
				}
			}
			
		}else{
			if(bWin){
				foreach(UITweener win in winTweeners){
					win.PlayReverse();
				}
			}else{
				foreach(UITweener lost in lostTweeners){
					lost.PlayReverse();
				}
			}
		}
		
	}
	
	
	public void ShowRounds(string str){
		rounds.gameObject.SetActive(true);
		rounds.ResetToBeginning();
		rounds.Play();
		roundCount.text=str;
		
		// The rounds banner deactivates 5 s after each call.
		Invoke("HideRounds",5);
		
	}
	
	private void HideRounds(){
		rounds.gameObject.SetActive(false);
	}
	
	
	void Awake(){
		qdt=this;
		moveVec3.x=moveVec3.z=0;
		// Motion is scaled to screen size. For example, a screen 1600 wide moves the wave banner
		// 960 units per second along x.
		moveVec3.y=100*Screen.height/480f;
		moveWave.y=moveWave.z=0;
		moveWave.x=480*Screen.width/800f;
		// The start position is saved so that showWave can put the banner back before each slide.
		preWavePos=wave.gameObject.transform.position;
	}
	
	public void ShowWarning(){
		warning.gameObject.SetActive(true);
		warning.ResetToBeginning();
		
		warning.Play();
		
		GameSoundResPlayR.gameSoundResPlayR.PlayWarning();
		
		Invoke("HideWarning",4);
	}
	
	public void HideWarning(){
		warning.gameObject.SetActive(false);
	}
	
	public void ShowHeadShot(){
		headShot.gameObject.SetActive(true);
		headShot.Play(true);
		Invoke("HideHeadShot",3);
	}
	
	private void HideHeadShot(){
		headShot.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameR.gameState!=GameState.GAMEPLAY){
			if(bShowBlood){
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood=false;
			}		
			
			if(bShowWave){
				wave.gameObject.SetActiveRecursively(false);
				bShowWave=false;
			}
			
			return;
		}
		
		// The health bar disappears 2 s after the last showEnemyBlood call.
		if(bShowBlood&&(Time.time-showBloodSTime>2)){
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			bShowBlood=false;
		}
		
		if(bShowWave){
			// The wave banner slides for 5 s and is then deactivated.
			if(Time.time-showWaveSTime>5){
				wave.gameObject.SetActiveRecursively(false);
				bShowWave=false;
			}else{
				wave.gameObject.transform.Translate(moveWave*Time.deltaTime);
			}
		}
		
		
	}
	
	public void showEnemyBlood(float val){
		
		
		// A value of zero hides both bars. Otherwise the sight variant is used while aiming, and
		// the normal bar otherwise.
		if(val==0){
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			return;
		}
		
		if(PlayerRManager.bSight){
			enemyBloodS.gameObject.SetActiveRecursively(true);
			enemyBloodS.sliderValue=val;
			enemyBlood.gameObject.SetActiveRecursively(false);
			
		}else{
			enemyBloodS.gameObject.SetActiveRecursively(false);
			enemyBlood.gameObject.SetActiveRecursively(true);
			enemyBlood.sliderValue=val;
		}
		
		showBloodSTime=Time.time;
		bShowBlood=true;
	}
	
	
	
	
	public void changeColor(){
		
		if(wave.color==Color.green){
			wave.color=Color.red;
		}else{
			wave.color=Color.green;
		}
		
		// Keeps flipping between green and red every 0.3 s while the banner shows; the first tick
		// after it ends deactivates it and stops the cycle.
		if(bShowWave){
			Invoke("changeColor",0.3f);
		}else{
			wave.gameObject.SetActiveRecursively(false);
		}
	}
	public void  showWave(string str){
		wave.text=str;
		wave.gameObject.transform.position=preWavePos;
		
		bShowWave=true;
		showWaveSTime=Time.time;
		wave.gameObject.SetActiveRecursively(true);
		
		Invoke("changeColor",0.3f);
	}
}
