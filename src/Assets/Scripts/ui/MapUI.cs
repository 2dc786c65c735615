/*
 * Runs the map selection screen. It shows the chosen map with a wipe animation, reports whether
 * the map is locked, and records an unlocked choice as the current map. A button whose name ends
 * in "Map" gives a 1-based map index, unless an animation is still running. ShowMapSelf then
 * updates the unlock buttons and starts ShowSelectedMap, which restarts itself every 0.05 seconds.
 * The flags carry the animation phase: bChange shrinks the fill, bOpen grows it back, and bPress
 * blocks clicks until the fill reaches 1.
 */
using UnityEngine;
using System.Collections;
using System;

public class MapUI : MonoBehaviour {
	
	public static MapUI mapScript;
	public GameObject mapUI;
	
	public UISprite map;//地图图片显示
	
	public UILabel unLockDesc;
	
	public GameObject unlockAllMap;
	public GameObject unlockOneMap;
	
	
	bool bChange;
	bool bOpen;//bChange变成bOpen
	static int mapIndex = 1;   
	private string mapName;

	static int activeMapIndex = 1;
	
	
	
	private float fillStep = 0.01f;

	bool bPress;
	
	void Start () {
		mapScript = this;
		mapUI.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {}
	
	
	public void MapBtnResponse(){
		string btnName = BtnClick.btnname;
		if(btnName.EndsWith("Map")){//点击地图    
			if(!bPress){    
			mapIndex = int.Parse(btnName.Replace("Map", ""));
			bChange = true;
			bPress = true;
			ShowMapSelf();//开始显示地图     

			}
			
		}else if(btnName.Equals("UnlockAllMaps")){//解锁地图
			U3dCallAndroid.openPay(""+PAYITEM.biggift,gameObject,"UnlockAllMapsRet");
			
		}else if(btnName.Equals("BackBtn")){
			mapUI.SetActive(false);//隐藏地图界面    
			RecommandEquiped.recommandEquipedScript.ShowRecommandEquiped(true);//推荐装备   
		}
		
		
	}
	
	public void UnlockAllMapsRet(){//支付成功: 解锁全部地图
		GameR.mapManager.UnlockAllMaps();
		ShowMapSelf();
	}
	
	public void StartGame(){//开始组成战役    
		UpgradeTjUI.upgradeTjUIScript.ShowUpgradeTj(true);//显示强化提示界面   
	}
	
	
	IEnumerator ShowSelectedMap(){
		if(bChange){//切换地图   
			// The step grows by 0.01 each tick while shrinking and drops by 0.01 while growing, so
			// the wipe speeds up going out and slows coming back; the sprite is swapped once the
			// fill falls below 0.02.
			map.fillAmount-=fillStep;
			fillStep+=0.01f;
			if(map.fillAmount<0.02f){
				map.spriteName = mapName;
				bChange = false;
				bOpen = true;
			}
		}
		if(bOpen){//到这一部分的时候     
			map.fillAmount+=fillStep;
			fillStep-=0.01f;
			if(map.fillAmount == 1f){
				bOpen = false;
				bPress = false;
			}
		}
		yield return new WaitForSeconds(0.05f);
		if(bChange||bOpen){                   
			StartCoroutine(ShowSelectedMap());   
		}
		
		
		
	}
	
	public void ShowMap(bool bShow){
		if(bShow){
			GameR.mapManager.curMapIndex = 1;
			
			mapUI.SetActive(true);//显示地图界面  
			GameR.SetGameState(GameState.MAP);//切换到选择地图状态  
			bChange = true;
			bPress = true;
			ShowMapSelf();//显示当前地图 
			
		}else{
			mapUI.SetActive(false);
		}
	}

	
	public void ShowMapSelf(){//判断是否显示解锁按钮  
		
		int count = 0;
		mapName = "map"+mapIndex;
		MapR m = null;
		//遍历判断当前已经解锁的地图  
		for(int i=0;i<5;i++){
			m = GameR.mapManager.GetMapByIndex(i);
			if(m.active){
				count++;
			}
		}
		
		//显示解锁键
		if(count >= 2){//大于2句表示判断是否解锁  
			unlockAllMap.SetActive(false);//隐藏解锁按钮    
		}else{
			unlockAllMap.SetActive(true);
		}
		
		
		
		m = GameR.mapManager.GetMapByIndex(mapIndex-1);
		if(!m.active){
			unLockDesc.transform.parent.gameObject.SetActive(true);
			// The unlock text shows 10 times the map's zero-based index; for example map 3 shows
			// 20.
			unLockDesc.text = GameStringR.unlockDescStr.Replace("$",""+10*(mapIndex-1));
			unlockOneMap.SetActive(true);
		}else{
			unLockDesc.transform.parent.gameObject.SetActive(false);
			
			GameR.mapManager.SetCurMapIndex(mapIndex);
			
			
			unlockOneMap.SetActive(false);
			
		}
		
		
		Debug.Log("GameR.mapManager.SetCurMapIndex:"+GameR.mapManager.curMapIndex);
		
		StartCoroutine(ShowSelectedMap());  	
		
	}
	
	
	void OnDestroy(){
		mapScript = null;
		print("Map UI Destroy");
	}
	
}
