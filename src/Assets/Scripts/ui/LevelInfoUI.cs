/*
 * Shows the details panel for the selected zombie-mode level. It fills three task lines with enemy
 * counts for BFAndZombieModeManager.curSelectLevel and uses the current map's name as the title.
 * "Start" hides the panel and opens the upgrade prompt; "Close" hides it and returns to the LEVEL
 * state.
 */
using UnityEngine;

public class LevelInfoUI : MonoBehaviour {
	
	public static LevelInfoUI levelInfoUIScript;
	
	public GameObject levelSelectedUI;
	
	public UILabel task1;
	
	public UILabel task2;
	
	public UILabel task3;
	
	public TweenScale bgScale;
	
	public UILabel title;
	
	// Use this for initialization
	void Start () {
		levelInfoUIScript = this;
		
		levelSelectedUI.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowLevelInfo(){
		
		//设置游戏状态 (选中)
		GameR.SetGameState(GameState.LEVELSELECT);
		
		
		bgScale.ResetToBeginning();
		bgScale.PlayForward();
		
		//显示任务详情
		levelSelectedUI.SetActive(true);
		
		
		//根据选择的第几关 动态改变任务要求     
		task1.text = GameStringR.task1.Replace("$",""+NumericalZombieModeManager.getEnemyCountUnBoss(BFAndZombieModeManager.curSelectLevel));
		task2.text = GameStringR.task2.Replace("$",""+NumericalZombieModeManager.getEnemyCountMediumBoss(BFAndZombieModeManager.curSelectLevel));
		task3.text = GameStringR.task3.Replace("$",""+NumericalZombieModeManager.getEnemyCountBoss(BFAndZombieModeManager.curSelectLevel));
	
		title.text = GameR.mapManager.GetCurMap().name;
	}
	
	//关卡详情界面按钮的响应
	public void LevelSelectedBtnResponse(){

		string btnName = BtnClick.btnname;
		
		if("Start".Equals(btnName)){	
			 
			levelSelectedUI.SetActive(false);
			
			UpgradeTjUI.upgradeTjUIScript.ShowUpgradeTj(true);
			
			
		}else if ("Close".Equals(btnName)){
			levelSelectedUI.SetActive(false);
			GameR.SetGameState(GameState.LEVEL);
		}
	}
}
