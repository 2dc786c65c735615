/*
 * Panel for setting the enemy count and enemy AI level before a match. ShowQAiCountSetting saves
 * the current state, switches to QAICOUNTSETTING and loads the stored values into the label and
 * slider; the button handler writes them back to GameR.modeManager. "OK" closes the panel and
 * restores the saved state, while "Start" closes it, hides the mode screen and opens the bottom
 * bar instead.
 */
using UnityEngine;

public class GCountAndAiUI : MonoBehaviour {

	
	public static GCountAndAiUI gCountAndAiUI;
	
	public GameObject settingGCAIUI;
	
	public UILabel eCount;
	
	public UISlider eAiSlider;
	
	public TweenScale ts;
	
	private GameState preState;
	

	// Use this for initialization
	void Start () {
		settingGCAIUI.SetActive(false);
		
		gCountAndAiUI = this;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ResponseShowQAiCountSettingBtn(){//点击ook关闭设置
		
		string btnName = BtnClick.btnname;
		Debug.Log(btnName);
		//当前按钮  
		if("OK".Equals(btnName)){
			// The slider's 0 to 1 value is stored as an integer percentage, e.g. 0.75 becomes 75;
			// ShowQAiCountSetting divides by 100 again.
			GameR.modeManager.SetEnemyAI((int)(eAiSlider.value*100));
			GameR.modeManager.SetEnemyCount(int.Parse(eCount.text));//敌人数量        
			settingGCAIUI.SetActive(false);
			
			GameR.SetGameState(preState);
			
		}else if("Add".Equals(btnName)){
			int tmpEnemyCount = GameR.modeManager.GetEnemyCount();
			tmpEnemyCount+=1;
			GameR.modeManager.SetEnemyCount(tmpEnemyCount);
			eCount.text = ""+tmpEnemyCount;
			
		}else if("Reduce".Equals(btnName)){
			int tmpEnemyCount = GameR.modeManager.GetEnemyCount();
			tmpEnemyCount-=1;
			// Reducing never goes below 2: from 3 the count becomes 2 and stays 2 on further
			// presses. Adding has no upper limit here.
			if(tmpEnemyCount<=2){
				tmpEnemyCount =2;
			}
			eCount.text = ""+tmpEnemyCount;
			GameR.modeManager.SetEnemyCount(tmpEnemyCount);
		}else if("Start".Equals(btnName)){
			GameR.modeManager.SetEnemyAI((int)(eAiSlider.value*100));
			GameR.modeManager.SetEnemyCount(int.Parse(eCount.text));//敌人数量        
			settingGCAIUI.SetActive(false);
			
			ModeUI.modeUIScript.ShowMode(false);	    //隐藏模式界面 
			
			//显示底部选项栏      	
			AESWComm.aeswComm.ShowAESWComm(true);
			
			CommonUI.commonUIScript.UpdateCommon();	
		}
		
		
	}
	
	
	public void ShowQAiCountSetting(bool bShow){
		if(bShow){
			ts.ResetToBeginning();
			ts.PlayForward();
			
			preState = GameR.gameState;
			
			GameR.SetGameState(GameState.QAICOUNTSETTING);
				
				
			eCount.text = ""+GameR.modeManager.GetEnemyCount();
			eAiSlider.value = (float)GameR.modeManager.GetEnemeyAI()/100;
			settingGCAIUI.SetActive(true);
			
			
		}else{
			settingGCAIUI.SetActive(false);
		}
	}
	
}
