/*
 * Builds the zombie-mode level selection screen as pages of seven levels each, cloned from a
 * hidden template. ShowLevel sets the LEVEL state, rebuilds the pages with CreateMap, then fills
 * them in ShowMapsInfo with level numbers, lock state, stars and the selection marker. Clicking an
 * unlocked level stores it as the selected level, redraws the pages and opens the level details.
 * The back button returns to the map screen and destroys the cloned pages.
 */
using UnityEngine;
using System.Collections;

public class LevelUI : MonoBehaviour {
	
	public static LevelUI levelUIScript;
	
	public GameObject levelUI;
	
	public Transform mapSprite;
	public UIGrid uiGrid;
	
	public Transform selected;
	
	public UIScrollView sv;
	
	public Transform allTran;
	
	
	private ArrayList mapsArray = new ArrayList();
	
	public static float preScrollView = -1;
	
	// Use this for initialization
	void Start () {
		levelUIScript = this;
		
		levelUI.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowLevel(bool bShow){
		if(bShow){
			levelUI.SetActive(true);
			
			
			GameR.SetGameState(GameState.LEVEL);
			
			CreateMap();
			
			ShowMapsInfo();
			
		}else{
			levelUI.SetActive(false);
		}
	}
	
	//设置一共多少关
	public void CreateMap(){
		ClearMaps();
		// The page count is the number of unlocked levels divided by seven, rounded up: 15 levels
		// gives 2 full pages plus 1 for the remainder, so 3 pages.
		int mapCount = GameR.modeManager.zombieModeLevel/7;
		if(GameR.modeManager.zombieModeLevel%7>0){
			mapCount++;
		}
		
		Debug.Log("GameR.modeManager.zombieModeLevel:"+GameR.modeManager.zombieModeLevel);
		Debug.Log("mapCount:"+mapCount+","+mapCount%7);
		// The template is hidden so only its clones appear in the grid.
		mapSprite.gameObject.SetActive(false);
		for (int i = 0; i < mapCount; i++){
			Transform tmpt = Instantiate(mapSprite,mapSprite.position,mapSprite.rotation) as Transform;
			
			tmpt.parent = mapSprite.parent;
			tmpt.localScale = mapSprite.localScale;
			tmpt.name = ""+i+"MapSprite";
			
			tmpt.gameObject.SetActive(true);
			
			mapsArray.Add(tmpt);

		}
		
		
		
		
		uiGrid.repositionNow = true;
		uiGrid.sorted = true;
		uiGrid.Reposition();
		
	}
	
	public void ShowMapsInfo(){
		//根据游戏当前数据设置场景数
		
		
		for (int i = 0; i < mapsArray.Count; i++){
			Transform mapTran = (Transform)mapsArray[i];
			for(int j=0; j<7; j++){

				// Page i, slot j shows level i*7+j+1; for example page 1, slot 2 shows level 10.
				int level = i*7+(j+1);
				
				//1设置关数
				UILabel levelNum = mapTran.FindChild(("Level"+(j+1))).FindChild("LevelNum").GetComponent<UILabel>();
				levelNum.text = ""+level;
				
				//2模块判断是否解锁
				UISprite levelSprite = mapTran.FindChild(("Level"+(j+1))).FindChild("LevelSprite").GetComponent<UISprite>();
				
				//3模块判断通过星级
				if(GameR.modeManager.zombieModeLevel>=level){
					levelSprite.spriteName = "LevelNormal";
					
					
					
					Transform starLeft = mapTran.FindChild(("Level"+(j+1))).FindChild("StarTrough").FindChild("StarLeft");
					Transform starMid = mapTran.FindChild(("Level"+(j+1))).FindChild("StarTrough").FindChild("StarMid");
					Transform starRight = mapTran.FindChild(("Level"+(j+1))).FindChild("StarTrough").FindChild("StarRight");
					
					int star = GameR.modeManager.getStars(level);
					
					switch(star){
					case 0:
						starLeft.gameObject.SetActive(false);
						starMid.gameObject.SetActive(false);
						starRight.gameObject.SetActive(false);
						break;
					case 1:
						starLeft.gameObject.SetActive(true);
						starMid.gameObject.SetActive(false);
						starRight.gameObject.SetActive(false);
						break;
					case 2:
						starLeft.gameObject.SetActive(true);
						starMid.gameObject.SetActive(true);
						starRight.gameObject.SetActive(false);
						break;
					case 3:
						starLeft.gameObject.SetActive(true);
						starMid.gameObject.SetActive(true);
						starRight.gameObject.SetActive(true);
						break;
					} 
					
				}else{
					levelSprite.spriteName = "LevelLock";
					Debug.Log("LevelLock");
					// A locked level hides its whole star trough.
					mapTran.FindChild(("Level"+(j+1))).FindChild("StarTrough").gameObject.SetActive(false);
				}
				
				//设置当前处于选中状态
				if(BFAndZombieModeManager.curSelectLevel == level){
					// The selected level's own sprite is blanked, and the shared selection marker
					// is moved onto it, centred and at unit scale.
					levelSprite.spriteName = "NULL";//设置未选中
					selected.parent = levelSprite.transform;
					selected.localPosition = Vector3.zero;
					selected.localScale = Vector3.one;
					
				}
				
			}//离开7关
			
			
		}//离开多张地图
		
		
		
	}
	
	//地图界面按钮的响应
	public void LevelBtnResponse(){
		string btnName = BtnClick.btnname;
		//当前按钮
		if(btnName.Equals("LevelSprite")){//选择关卡
			// The level number is read back from the LevelNum label next to the clicked sprite, so
			// this depends on ShowMapsInfo having written it.
			int curSelectedLevel = int.Parse(UIButton.current.transform.parent.FindChild("LevelNum").GetComponent<UILabel>().text);
			//比如当前第6关被锁住，无法显示详情
			if(curSelectedLevel<=GameR.modeManager.zombieModeLevel){//截止到当前玩到第x关
				 //设置当前选择的是第x关
				 BFAndZombieModeManager.curSelectLevel = curSelectedLevel;
				 ShowMapsInfo();
				
				//显示关卡详情   
				LevelInfoUI.levelInfoUIScript.ShowLevelInfo();

			}
			
		}else if(btnName.Equals("BackSprite")){	
			//返回地图选择界面
			levelUI.SetActive(false);
			
			MapUI.mapScript.ShowMap(true);  //显示地图界面  
			
			
			ClearMaps();
		}
		 
	}
	
	private void ClearMaps(){
		// The shared selection marker is moved back under the template's parent first, so
		// destroying the pages does not destroy it along with them.
		selected.parent = mapSprite.parent;
		
		for(int i=0;i<mapsArray.Count;i++){
			Object.DestroyObject(((Transform)mapsArray[i]).gameObject);
		}
		mapsArray.Clear();
	}
}
