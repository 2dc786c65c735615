/*
 * Keeps the shared header (coin count plus current mode label and icon) up to date and routes the
 * header buttons between menu screens. Start stores the instance in a static field, so other
 * screens such as ModeUI and GCountAndAiUI can call UpdateCommon after a change. CommonBtnResponse
 * reads the clicked button's name from BtnClick.btnname and uses GameR.gameState to pick which
 * screen to hide and which to show. The "BeginButtom" button steps forward from equipment screens
 * to recommended equipment, then to the map, and in zombie mode only on to level selection.
 */
using UnityEngine;

//商店中金币信息
public class CommonUI : MonoBehaviour {
	
	//通用UI脚本
	public static CommonUI commonUIScript;
	
	public UILabel coins;
	
	public UILabel mode;
	
	public UISprite modeSprite;
	
	// Use this for initialization
	void Start () {
		//设置成员  
		commonUIScript = this;
		
		// Runs after the static field is set, so the header shows current values as soon as the
		// scene starts.
		UpdateCommon();
	}
	
	
	void Update () {
	
	}
	
	public void UpdateCommon(){//更新
		//更新金币
		coins.text = ""+PlayerRManager.player.coins;//玩家拥有的金币   
		
		GameMode gameMode = GameR.modeManager.getCurMode();
		// A mode not listed here leaves the label and sprite as they were.
		switch(gameMode){
			case GameMode.CompetitiveMode:		
				//更新当前模式
			    mode.text = "竞技模式";
				modeSprite.spriteName = "competive";
				break;
			case GameMode.EliteMode:
				//更新当前模式
			    mode.text = "生存模式";
				modeSprite.spriteName = "elite";
				break;
			case GameMode.ZombieMode:
				//更新当前模式
			    mode.text = "僵尸模式";
				modeSprite.spriteName = "zombie 1";
				break;
		}
		
		
	}
	
	
	public void CommonBtnResponse(){
		string btnname = BtnClick.btnname;//当前按钮名    
		
		if(btnname.Equals("SwitchMode")){//切换模式
			// Only the screen for the current state is hidden before the mode screen opens; states
			// not listed hide nothing.
			switch(GameR.gameState){
			
			case GameState.RECOMMANDEQUIPED:
				RecommandEquiped.recommandEquipedScript.ShowRecommandEquiped(false);
				break;
			case GameState.WEAPON:
			case GameState.EQUIP:
			case GameState.SHOP2:
			case GameState.Attribute:
				AttributeUI.attributeUIScript.ShowAttribute(false);//隐藏属性界面  
				EquipUI.equipUIScript.ShowEquip(false);//隐藏装备界面  
				ShopUI.shopUIScript.ShowShop(false);//隐藏商店界面  
				WeaponUI.weaponUIScript.ShowWeapon(false);//隐藏武器界面     
				break;
				
			case GameState.MAP:
				MapUI.mapScript.ShowMap(false);//隐藏地图界面     
				break;
			case GameState.LEVEL:
				LevelUI.levelUIScript.ShowLevel(false);//隐藏关卡界面  
				break;
			}
			ModeUI.modeUIScript.ShowMode(true);	    //显示模式界面 
			
		}else if(btnname.Equals("CoinsBtn")){//购买金币        
			Gold.goldScript.ShowGold(true);//显示金币商店界面
		}else if(btnname.Equals("LiBao")){//购买礼包   
			GiftUI.giftUIScript.ShowGiftUI(true);
		} 
		else if(btnname.Equals("NewPLiBao")){//购买礼包  
			
			NewPGiftUI.newpGiftUIScript.ShowNewPGiftUI(true);
		}
		if(btnname.Equals("BeginButtom")){//开始游戏    
			
			switch(GameR.gameState){
				case GameState.WEAPON:
				case GameState.EQUIP:
				case GameState.SHOP2:
				case GameState.Attribute:
					AESWComm.aeswComm.ShowAESWComm(false);
					RecommandEquiped.recommandEquipedScript.ShowRecommandEquiped(true);//推荐装备   
					break;
				case GameState.RECOMMANDEQUIPED:
					RecommandEquiped.recommandEquipedScript.ShowRecommandEquiped(false);//推荐装备页面  
					MapUI.mapScript.ShowMap(true);//地图页面  
					break;
					
				
				case GameState.MAP:
					
					if(GameR.modeManager.curMode == GameMode.ZombieMode){//僵尸模式       
						MapUI.mapScript.ShowMap(false);//隐藏地图页面  
						LevelUI.levelUIScript.ShowLevel(true);//关卡选择页面
						
					}else{//普通模式处理函数                                  
						// Non-zombie modes skip level selection and go from the map straight to
						// the upgrade prompt.
						MapUI.mapScript.StartGame();///地图管理器 开始 游戏       
						
					}
					break;	
				case GameState.LEVEL:
					
					BFAndZombieModeManager.curSelectLevel = GameR.modeManager.zombieModeLevel;//当前战役模式地图最顶处 
					LevelInfoUI.levelInfoUIScript.ShowLevelInfo();
					
					break;
			}
		}
	}
	
	
}
