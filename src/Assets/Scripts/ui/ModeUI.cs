/*
 * Mode selection screen. Its buttons set the current game mode and move the highlight; competitive
 * mode also opens the enemy count and AI panel, and "BeginButtom" leaves for the bottom-bar
 * screens. Awake shows the screen at once when the game state is already MODE. The static bGift
 * flag opens the gift panel only on the first begin, then clears itself.
 */
using UnityEngine;

public class ModeUI : MonoBehaviour {
	
	public static ModeUI modeUIScript;
	
	public GameObject modeUI;
	
	public GameObject[] selecteds;
	
	public static bool bGift = true;
	
	// Use this for initialization
	void Awake () {
		
		modeUIScript = this;
		
		modeUI.SetActive(false);
		
		//如果当前游戏的状态是模式选择   
		if(GameR.gameState == GameState.MODE){
			ShowMode(true);
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void ShowMode(bool bShow){
		if(bShow){
			modeUI.SetActive(true);//显示模式界面  
			
			GameR.SetGameState(GameState.MODE);
			
			ShowSelecteds();
			
		}else{
			modeUI.SetActive(false);
		}
	}
	
	public void ShowSelecteds(){
		for(int i=0;i<selecteds.Length;i++){
			selecteds[i].SetActive(false);
		}
		// The mode enum value is used directly as an index, so selecteds must hold one object per
		// mode in enum order.
		selecteds[(int)GameR.modeManager.curMode].SetActive(true);
	}
	
	public void ModeBtnResponse(){
		
		Debug.Log("competivebtn");
		string btnName = BtnClick.btnname;
		
		if(btnName.Equals("competivebtn")) {
			GameR.modeManager.setCurMode(GameMode.CompetitiveMode);
			
			GCountAndAiUI.gCountAndAiUI.ShowQAiCountSetting(true);
			
			Debug.Log("competivebtn");
			ShowSelecteds();
			
		}else if(btnName.Equals("elitebtn")){
			GameR.modeManager.setCurMode(GameMode.EliteMode);
			
			ShowSelecteds();
			
		}else if(btnName.Equals("zombiebtn")){
			GameR.modeManager.setCurMode(GameMode.ZombieMode);
			
			ShowSelecteds();
		}else if (btnName.Equals("BeginButtom")){
			
			modeUIScript.ShowMode(false);
			
			AESWComm.aeswComm.ShowAESWComm(true);
			
			CommonUI.commonUIScript.UpdateCommon();	
			
			//图层礼包界面
			if(bGift){
				GiftUI.giftUIScript.ShowGiftUI(true);
				bGift = false;
			}
			
		}
	}
	
	
}
