/*
 * Builds the level-select screen. CreateMap clones one map per six unlocked levels and lays the
 * maps out in a row. ShowMapsInfo then fills each map's six slots with a cloned button showing the
 * level number, stars, lock state and the selection marker. Clicking an unlocked level updates the
 * selected level and map, relabels the existing buttons through ShowMapsInfo2 and replays the
 * info-panel tween. The back button hides this screen, opens the map screen and destroys the
 * clones. Each refresh fills the info panel through ShowLevelInfor half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Patterns;
using UnityEngine;


public class Main : MonoBehaviour 
{
	public Transform lightPoint;
	public static Main mainScript;
	public GameObject levelUI;
	/// <summary>
	/// Map templates used in turn (i % 4), so at least four are needed, each with children Level1
	/// to Level6.
	/// </summary>
	public Transform[] mapSprite;
	public Transform L;                //普通关
	public Transform LZ;               //僵尸关
	public Transform LB;               //僵尸Boss关
	public Transform selected;
	public UILabel level;
	public UILabel mapName;
	public UILabel rewardCoins;
	public UILabel killGCount;
	public UILabel killZCount;
	public UILabel killBCount;
	public UISprite map;
	public UIScrollView scrollView;
	private bool isPress = false;
	/// <summary>
	/// Holds the map clones from CreateMap; ClearMaps destroys them and empties the list.
	/// </summary>
	ArrayList mapsArray = new ArrayList ();
	public static float preScrollView = -1;
	public GameObject inforObj;
	// Use this for initialization
	void Start () 
	{
		mainScript = this;
		ShowMain (true);
		// The count is checked before it is incremented, so the gift UI appears only when the
		// stored count is already above 1.
		if (PlayerRManager.player.startCount > 1) 
		{
			GiftUI.giftUIScript.ShowGiftUI (true);
		}
		PlayerRManager.player.startCount++;
	}

	public void ShowMain (bool bShow) 
	{
		if (bShow) 
		{
			this.levelUI.SetActive (true);
			GameR.SetGameState (GameState.MAIN);
			// The maps are rebuilt from scratch each time the screen is shown.
			this.CreateMap ();
			BackG.bgScrpit.ShowBG (false);
		} 
		else
		{
			this.levelUI.SetActive (false);
			BackG.bgScrpit.ShowBG (true);
		}
	}

	/// <summary>
	/// 创建地图
	/// </summary>
	public void CreateMap()
	{
		this.scrollView.MoveAbsolute(-this.scrollView.transform.position);
		this.ClearMaps ();
		// Ceiling division by six: a zombieModeLevel of 13 gives 2 remainder 1, so 3 maps; 12
		// gives exactly 2.
		int mapCount = GameR.modeManager.zombieModeLevel / 6;
		if (GameR.modeManager.zombieModeLevel % 6 > 0) 
		{
			mapCount ++;
		}
		Debug.Log("GameR.modeManager.zombieModeLevel:"+GameR.modeManager.zombieModeLevel);
		Debug.Log("mapCount:"+mapCount+","+mapCount%6);
		for (int i = 0; i < this.mapSprite.Length; i++) 
		{
			// Templates stay hidden; only their clones are shown.
			this.mapSprite[i].gameObject.SetActive(false);
		}
		this.L.gameObject.SetActive (false);
		this.LB.gameObject.SetActive (false);
		this.LZ.gameObject.SetActive (false);

		// The same ceiling gives the map holding the selected level: level 8 is on map 2.
		int selectedMap = BFAndZombieModeManager.curSelectLevel / 6;
		if (BFAndZombieModeManager.curSelectLevel % 6 > 0) 
		{
			selectedMap ++;
		}
		for (int i = 0 ; i < mapCount ; i ++)
		{
			int index = i % 4 ;
			Transform mapObj = Instantiate(mapSprite[index],mapSprite[index].position,mapSprite[index].rotation) as Transform;
			mapObj.parent = mapSprite[index].parent;
			mapObj.localScale = mapSprite[index].localScale;

			Vector3 pos = mapObj.localPosition;
			// Maps sit 800 units apart, offset so the selected map lands at x 0: with selectedMap
			// 2, map 1 gets x 0 and map 0 gets x -800.
			pos.x = - 800 * (selectedMap - i - 1);
			mapObj.localPosition = pos;
			
			mapObj.name = string.Empty + i + "Map";
			mapObj.gameObject.SetActive(true);
			
			mapsArray.Add(mapObj);
		}

		this.ShowMapsInfo ();
	}

	
	public void ShowMapsInfo()
	{
		for (int i = 0; i < mapsArray.Count; i ++)
		{
			Transform mapObj = (Transform)mapsArray[i];
			for (int j = 0; j < 6; j ++) 
			{
				// Level numbers are 1-based and run across maps: map 1, slot 3 is level 1*6 + 2 +
				// 1 = 9.
				int index = i * 6 + j + 1;
				Transform levelObj = mapObj.FindChild("Level" + (j + 1));
				bool bBoss = NumericalZombieModeManager.getEnemyCountBoss (index) > 0 ? true : false;
				bool bGangsterBoss = NumericalZombieModeManager.getEnemyCountGangster (index) > 0 ? true : false;
				Transform leveObject = null;
				// A boss level takes LB even if it also has gangsters; gangster levels take L and
				// all others LZ.
				if (bBoss) 
				{
					leveObject = Instantiate (this.LB, this.LB.position, this.LB.rotation) as Transform;
				} 
				else if (bGangsterBoss) 
				{
					leveObject = Instantiate (this.L, this.L.position, this.L.rotation) as Transform;
				} 
				else 
				{
					leveObject = Instantiate (this.LZ, this.LZ.position, this.LZ.rotation) as Transform;
				}
				leveObject.parent = levelObj;
				this.ResetTransform(leveObject);
				leveObject.gameObject.SetActive (true);
				// The name "L" is how ShowMapsInfo2 finds this button again.
				leveObject.name = "L";
				UILabel levelUILabel = leveObject.FindChild("LevelNum").GetComponent<UILabel>();
				levelUILabel.text = string.Empty + index;
				UISprite levelUISprite = leveObject.FindChild("LevelBtn").GetComponent<UISprite>();
				// A level is unlocked when its number is at most zombieModeLevel. Boss buttons
				// keep their own sprite, and star counts outside 0 to 3 leave the stars untouched.
				if (GameR.modeManager.zombieModeLevel >= index) 
				{
					if(!bBoss)
					{
						levelUISprite.spriteName = "MainOverLevel";
					}
					Transform trough = leveObject.FindChild("StarTrough");
					Transform left = trough.FindChild("StarLeft");
					Transform mid = trough.FindChild("StarMid");
					Transform right = trough.FindChild("StarRight");
					int stars = GameR.modeManager.getStars(index);
					switch(stars)
					{
					case 0:
						left.gameObject.SetActive(false);
						mid.gameObject.SetActive(false);
						right.gameObject.SetActive(false);
						break;
					case 1:
						left.gameObject.SetActive(true);
						mid.gameObject.SetActive(false);
						right.gameObject.SetActive(false);
						break;
					case 2:
						left.gameObject.SetActive(true);
						mid.gameObject.SetActive(true);
						right.gameObject.SetActive(false);
						break;
					case 3:
						left.gameObject.SetActive(true);
						mid.gameObject.SetActive(true);
						right.gameObject.SetActive(true);
						break;
					default:
						break;
					}
					levelUILabel.color = Color.yellow;
				} 
				else 
				{
					if (bBoss) 
					{
						// Locked boss buttons are dimmed by tinting their three sprites the same
						// grey rather than swapping the sprite.
						Color lockColor = new Color(0.3529412f, 0.3529412f, 0.3529412f, 1f);
						levelUISprite.color = lockColor;
						levelUISprite = leveObject.FindChild("LevelBtn2").GetComponent<UISprite>();
						levelUISprite.color = lockColor;
						levelUISprite = leveObject.FindChild("Boss").GetComponent<UISprite>();
						levelUISprite.color = lockColor;
					} 
					else 
					{
						levelUISprite.spriteName = "MainLockLevel";
					}
					leveObject.FindChild("StarTrough").gameObject.SetActive(false);
					levelUILabel.color = Color.gray;
				}
				if(BFAndZombieModeManager.curSelectLevel == index)
				{
					// The marker moves under the current levelUISprite and is reset to its origin
					// at unit scale.
					selected.parent = levelUISprite.transform;
					this.ResetTransform(selected);
				}
			}
		}
        // Invoke finds the method by name after 0.5 seconds, so renaming ShowLevelInfor stops the
        // panel from updating without any error.
        Invoke ("ShowLevelInfor",0.5f);//显示当前选中关卡信息

    }

    //显示地图信息
    public void ShowMapsInfo2()
	{
		// Reuses the buttons ShowMapsInfo created instead of cloning new ones, so it needs those
		// to exist. Unlocked boss buttons are tinted red and locked ones grey.
		for (int i = 0; i < mapsArray.Count; i ++)
		{
			Transform mapObj = (Transform)mapsArray[i];
			for (int j = 0 ; j < 6 ; j ++)
			{
				int index = i * 6 + j + 1;
				Transform levelObj = mapObj.FindChild("Level"+(j+1));
				// This local shadows the L template field.
				Transform L = levelObj.FindChild("L");
				bool bBoss  = NumericalZombieModeManager.getEnemyCountBoss( index ) > 0 ? true : false;
				UILabel levelUILabel = L.FindChild("LevelNum").GetComponent<UILabel>();
				levelUILabel.text = string.Empty + index;
				UISprite levelUISprite = L.FindChild("LevelBtn").GetComponent<UISprite>();

				if(GameR.modeManager.zombieModeLevel >= index)
				{
					if(bBoss)
					{
						levelUISprite.color = Color.red;
					}
					else
					{
						levelUISprite.spriteName = "MainOverLevel";
					}
					Transform trough = L.FindChild("StarTrough");
					Transform left = trough.FindChild("StarLeft");
					Transform mid = trough.FindChild("StarMid");
					Transform right = trough.FindChild("StarRight");
					int stars = GameR.modeManager.getStars(index);
                   
					switch(stars)
					{
					case 0:
						left.gameObject.SetActive(false);
						mid.gameObject.SetActive(false);
						right.gameObject.SetActive(false);
						break;
					case 1:
						left.gameObject.SetActive(true);
						mid.gameObject.SetActive(false);
						right.gameObject.SetActive(false);
						break;
					case 2:
						left.gameObject.SetActive(true);
						mid.gameObject.SetActive(true);
						right.gameObject.SetActive(false);
						break;
					case 3:
						left.gameObject.SetActive(true);
						mid.gameObject.SetActive(true);
						right.gameObject.SetActive(true);
						break;

					}
					levelUILabel.color = Color.yellow;
				}
				else
				{
					if(bBoss)
					{
						levelUISprite.color = Color.grey;
					}
					else
					{
						levelUISprite.spriteName = "MainLockLevel";
					}
					L.FindChild("StarTrough").gameObject.SetActive(false);
					levelUILabel.color = Color.gray;
				}
				if(BFAndZombieModeManager.curSelectLevel == index)
				{
					selected.parent = levelUISprite.transform;
					selected.localPosition = new Vector3 (0,0,0);
					selected.localScale = new Vector3 (1, 1, 1);
				}
			}
		}
		Invoke ("ShowLevelInfor",0.5f);
	}

    /// <summary>
    /// 主界面响应
    /// </summary>
    public void LevelBtnResponse()
	{
		
		string name = BtnClick.btnname;
        if (name.Equals("LevelBtn"))
        {
            // The level number is read back from the label text set in ShowMapsInfo; clicks on
            // locked levels are ignored.
            int index = int.Parse(UIButton.current.transform.parent.FindChild("LevelNum").GetComponent<UILabel>().text);

            if (index <= GameR.modeManager.zombieModeLevel)
            {
                BFAndZombieModeManager.curSelectLevel = index;
                // The map index is set to the level number, which ShowLevelInfor reads through
                // GetCurMap.
                GameR.mapManager.curMapIndex = index;

                // ShowMapsInfo2 schedules ShowLevelInfor 0.5 seconds later, which is when the
                // tween below reaches its reversed end, so the text changes while the panel is
                // hidden.
                this.ShowMapsInfo2();
                StartCoroutine(InforTween());                   
            }
        }
        else
        {
            if (name.Equals("BackSprite"))
            {
                this.ShowMain(false);
                MapUI.mapScript.ShowMap(true);
                ClearMaps();
            }
        }
	}

	private void ClearMaps()
	{
		// The marker is moved out from under the clones first; otherwise destroying a map would
		// destroy the marker with it.
		this.selected.parent = this.mapSprite [0].parent;
		for (int i = 0; i < mapsArray.Count; i ++) 
		{
			DestroyObject ((mapsArray[i] as Transform).gameObject);
		}
		mapsArray.Clear ();
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void MainResponse() 
	{
	}

    IEnumerator InforTween()
    {
		// isPress is false from the start of the reverse play until 0.3 seconds after the forward
		// play begins.
		this.isPress = false;
        this.inforObj.GetComponent<UITweener>().PlayReverse();
        yield return new WaitForSeconds(0.5f);
		this.inforObj.GetComponent<UITweener>().PlayForward();
        yield return new WaitForSeconds(0.3f);
		this.isPress = true;
    }

    private void TweenPlay()
    {
        this.inforObj.GetComponent<UITweener>().ResetToBeginning();
        this.inforObj.GetComponent<UITweener>().PlayForward();
        
    }

    /// <summary>
    /// 主界面上的关卡要显示到底哪张地图
    /// </summary>
    private void ShowLevelInfor()
    {
        // Each counter row is hidden by deactivating the label's parent when its count is zero or
        // less.
        this.level.text = "" + BFAndZombieModeManager.curSelectLevel;
        int killBoss = NumericalZombieModeManager.getEnemyCountBoss(BFAndZombieModeManager.curSelectLevel);
        int killGangsterBoss = NumericalZombieModeManager.getEnemyCountGangster(BFAndZombieModeManager.curSelectLevel);
        int killEnemy = NumericalZombieModeManager.getEnemyCountUnBoss(BFAndZombieModeManager.curSelectLevel);

		map.spriteName = GameR.mapManager.GetCurMap().spriteName;
		mapName.text = GameR.mapManager.GetCurMap().name;
		if (killGangsterBoss <= 0)
		{
			this.killGCount.parent.gameObject.SetActive(false);
		}
		else
		{
			this.killGCount.parent.gameObject.SetActive(true);
			killGCount.text = string.Empty + killGangsterBoss;
		}

		if (killEnemy <= 0)
		{
			this.killZCount.parent.gameObject.SetActive(false);
		}
		else
		{
			this.killZCount.parent.gameObject.SetActive(true);
			killZCount.text = string.Empty + killEnemy;
		}
		if (killBoss <= 0)
		{
			this.killBCount.parent.gameObject.SetActive(false);
		}
		else
		{
			this.killBCount.parent.gameObject.SetActive(true);
			killBCount.text = string.Empty + killBoss;
		}
	}

	
    private void ResetTransform(Transform child)
    {
        // Puts the child at its parent's origin at unit scale; rotation is left as it is.
        child.localPosition = Vector3.zero;
        child.localScale = Vector3.one;
    }
}
