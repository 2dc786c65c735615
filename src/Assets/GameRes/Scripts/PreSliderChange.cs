/*
 * Runs the weapon browser: a horizontal scroll of weapon cards for the category in the sibling Pre
 * component's gunType, plus a detail panel for the centered card. ShowGunList clones the hidden
 * gunItem template once per weapon id and names each clone "DonwPitch" plus its 1-based position.
 * Update watches the centered object of centeerChildScr; when it changes, SetGunlist highlights
 * that card and parses its position into selectedMainGun, and ShowMainGun then shows stats and
 * buttons for idArr[selectedMainGun-1]. ResponsePreSliderChange runs the clip, equip, buy and
 * upgrade buttons against that same weapon. Every method picks the id array from gunType with the
 * same switch, so the card order and the index always agree.
 */
using UnityEngine;
using System.Collections.Generic;
public class PreSliderChange : MonoBehaviour {
	/// <summary>
	/// Card last handled by SetGunlist; Update compares it with the currently centered object, so
	/// the refresh runs once per change rather than every frame.
	/// </summary>
	private GameObject curCenChild;
	public UICenterOnChild centeerChildScr;
	public Transform gunItem;
	public UIScrollView scrollView; 
	/// <summary>
	/// Cards made by ShowGunList in id-array order, so list position i shows weapon idArr[i] and
	/// carries the name suffix i+1.
	/// </summary>
	private List<Transform> gunLists = new List<Transform>();
	public List<UISlider> natureNum = new List<UISlider>();
	public GameObject own;
	public GameObject ownNo;
	public GameObject buyButton;
	public GameObject updateButton;
	public GameObject equipButton;
	public UILabel levelLabel;
	public List<GameObject> stars = new List<GameObject>();
	public UISprite gunSprite;
	public Transform upgradeEfParent;
	
	private Pre preScript;
	/// <summary>
	/// 1-based card position in the current id array; ShowGunList resets it to 1 and SetGunlist
	/// sets it from the card name.
	/// </summary>
	private int selectedMainGun = 1;
	private int gunLevel = 0;
	private bool isBuy;
	// Use this for initialization
	void Start () {
		preScript = GetComponent<Pre>( );
		// The template stays hidden; each clone is activated on its own.
		gunItem.gameObject.SetActive(false);
	
		// Ratio of the display sprite's size to the native size of the "ak" atlas sprite;
		// ShowMainGun applies it to every weapon so they keep their relative sizes. For example, a
		// localSize.x of 200 with an "ak" width of 100 gives 2, so a 120-wide sprite shows 240
		// wide.
		wpScaleX = gunSprite.localSize.x/gunSprite.atlas.GetSprite("ak").width;
		wpScaleY = gunSprite.localSize.y/gunSprite.atlas.GetSprite("ak").height;
	}
	
	// Update is called once per frame
	void Update () {
		// Skips the item category. SetGunlist must run before ShowMainGun because it sets the
		// selectedMainGun that ShowMainGun reads.
		if( GameR.gameState==GameState.PRE && preScript.gunType!=TypeGun.ITEM && curCenChild != centeerChildScr.centeredObject){ 
			SetGunlist();	
			ShowMainGun();
		}
	}
	
	private float wpScaleX;
	private float wpScaleY;
	public void ShowMainGun(){
		int[] idArr=null;
		switch(preScript.gunType){
		case TypeGun.All:
			idArr = WeaponManagerR.wpAll;
			break;
		case TypeGun.GUN:
			idArr = WeaponManagerR.wpGunIndex;
			break;
		case TypeGun.SNIPE:
			idArr = WeaponManagerR.wpSniperIndex;
			break;
		}

		int index = idArr[selectedMainGun-1];
		WeaponR tempPlayerWpR =  GameR.weaponManager.GetWeapon(index);
		
		Transform aNature = natureNum[0].transform;
		// Attack shown is the base plus 20% per level: attackPower 50 at LV 2 gives 50 + 2*50*0.2
		// = 70. The bar is LV*0.2, so LV 5 fills it to 1.
		aNature.FindChild("Value").GetComponent<UILabel>().text = "" + (tempPlayerWpR.attackPower + tempPlayerWpR.LV * tempPlayerWpR.attackPower *0.2f) ;
		natureNum[0].value = tempPlayerWpR.LV * 0.2f;
		
		Transform bNature = natureNum[1].transform;
		bNature.FindChild("Value").GetComponent<UILabel>().text = "" + tempPlayerWpR.FRATES ;
			
		Transform cNature = natureNum[2].transform;
		cNature.FindChild("Value").GetComponent<UILabel>().text = "" + tempPlayerWpR.RELOAD ;

		Transform dNature = natureNum[3].transform;
		dNature.FindChild("Value").GetComponent<UILabel>().text = "" + tempPlayerWpR.bulletsPerClip ;

		Transform eNature = natureNum[4].transform;
		eNature.FindChild("Value").GetComponent<UILabel>().text = "" + tempPlayerWpR.clips ;
		
		gunSprite.spriteName = tempPlayerWpR.spriteName;
		// Uses the scale from Start so every weapon sprite keeps its native proportions.
		gunSprite.width = (int)(wpScaleX *  gunSprite.atlas.GetSprite(gunSprite.spriteName).width);
		gunSprite.height = (int)(wpScaleY * gunSprite.atlas.GetSprite(gunSprite.spriteName).height);

		// The first LV of the five stars are lit: LV 3 turns on stars 0 to 2 and turns off 3 and
		// 4.
		for(int i=0;i<5;i++){
			if(i<tempPlayerWpR.LV){
				stars[i].SetActive(true);
			}else{
				stars[i].SetActive(false);
			}
		}
		// An owned weapon shows the upgrade button, hidden from LV 5 up, and then either the "own"
		// marker when it is the equipped main or sub gun, or the equip button. An unowned weapon
		// shows only the buy button with its price and the ownNo marker.
		if(tempPlayerWpR.active){
			buyButton.SetActive(false);
			updateButton.SetActive(true);
			updateButton.transform.FindChild("Label").GetComponent<UILabel>().text = ""+tempPlayerWpR.UpgradeToLvNeedCoins();
			//if max level and hide updateButton
			if(tempPlayerWpR.LV >= 5)  updateButton.SetActive(false);
			//it is own, no buy and update
			if(GameR.weaponManager.getCurSelectedMainGun()==index || GameR.weaponManager.getCurSelectedSubGun()==index){
				equipButton.SetActive(false);
				own.SetActive(true);
				ownNo.SetActive(false);
			}else{
				//equip-button and update
				equipButton.SetActive(true);
				own.SetActive(false);
				ownNo.SetActive(false);
			}
			
		}else{
			buyButton.SetActive(true);
			updateButton.SetActive(false);
			equipButton.SetActive(false);
			
			own.SetActive(false);
			ownNo.SetActive(true);
			buyButton.transform.FindChild("Label").GetComponent<UILabel>().text = ""+tempPlayerWpR.price;
		}
	}

	/// <summary>
	/// Destroys the cards and empties the list, so ShowGunList can rebuild without leaving
	/// duplicates.
	/// </summary>
	private void ClearAllGun() {
		foreach (Transform item in gunLists) {
			DestroyObject(item.gameObject);
		}
		gunLists.Clear();
	}
	
	public void ShowGunList() {
		ClearAllGun();
		selectedMainGun = 1;
		int num=0;
		int[] idArr = null;
		switch(preScript.gunType){
		case TypeGun.All:
			idArr = WeaponManagerR.wpAll;
			break;
		case TypeGun.GUN:
			idArr = WeaponManagerR.wpGunIndex;
			break;
		case TypeGun.SNIPE:
			idArr = WeaponManagerR.wpSniperIndex;
			break;
		}
		num = idArr.Length;
		
		for (int i=0; i<num; i++) {
			// Each clone sits under the template's parent, 180 units apart on x: card i is at x =
			// i*180, so the third card is at 360. Its name suffix i+1 is what SetGunlist parses
			// back.
			Transform tran =(Transform) Instantiate(gunItem,gunItem.position,gunItem.rotation);
			tran.parent = gunItem.parent;
			tran.gameObject.SetActive(true);
			tran.name = "DonwPitch"+(i+1);
			Vector3 posLoc= gunItem.localPosition;
			posLoc.x = 0+i*180;
			posLoc.z = 0;
			posLoc.y = 0; 
			tran.localPosition = (posLoc);
			tran.localScale = Vector3.one; 
			
			WeaponR playerWpR = GameR.weaponManager.GetWeapon(idArr[i]);
			
			UISprite gun = tran.FindChild("Gun").GetComponent<UISprite>();
			gun.spriteName = playerWpR.spriteName;
			UILabel pName = tran.FindChild("LabelName").GetComponent<UILabel>();
			pName.text = playerWpR.name;
			
			// The "Unlock" child is shown for weapons not yet owned and hidden for owned ones.
			Transform active = tran.FindChild("Unlock");
			if(playerWpR.active){
				active.gameObject.SetActive(false);
			}else{
				active.gameObject.SetActive(true);
			}
			Transform lv = tran.FindChild("Star");
			for(int j=0;j<5;j++){
				Transform star = lv.FindChild("Star" + (j+1));
				if(j < playerWpR.LV){
					star.gameObject.SetActive(true);
				}else{
					star.gameObject.SetActive(false);
				}
			}
			gunLists.Add(tran);
		}

		scrollView.ResetPosition();
		// Setting curCenChild to the second card rather than the first leaves it unequal to a
		// first-card center, so Update's check fires and refreshes the highlight and stats.
		centeerChildScr.CenterOn(gunLists[0]);
		this.curCenChild = gunLists[1].gameObject;
	}
	
	/// <summary>
	/// Refreshes sprite, name, lock marker and stars on the existing cards in place, keeping scroll
	/// position. It assumes gunLists was built from the same gunType, because card i is read as
	/// idArr[i].
	/// </summary>
	public void UpdateGunList() {
		int num=0;
		int[] idArr = null;
		switch(preScript.gunType){
		case TypeGun.All:
			idArr = WeaponManagerR.wpAll;
			break;
		case TypeGun.GUN:
			idArr = WeaponManagerR.wpGunIndex;
			break;
		case TypeGun.SNIPE:
			idArr = WeaponManagerR.wpSniperIndex;
			break;
		}
		for (int i=0; i<gunLists.Count; i++) {
			Transform tran = gunLists[i];
			WeaponR playerWpR = GameR.weaponManager.GetWeapon(idArr[i]);
			UISprite gun = tran.FindChild("Gun").GetComponent<UISprite>();
			gun.spriteName = playerWpR.spriteName;
			UILabel pName = tran.FindChild("LabelName").GetComponent<UILabel>();
			pName.text = playerWpR.name;
			Transform active = tran.FindChild("Unlock");
			if(playerWpR.active){
				active.gameObject.SetActive(false);
			}else{
				active.gameObject.SetActive(true);
			}
			Transform lv = tran.FindChild("Star");
			for(int j=0;j<5;j++){
				Transform star = lv.FindChild("Star" + (j+1));
				if(j < playerWpR.LV){
					star.gameObject.SetActive(true);
				}else{
					star.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Dims every card to alpha 0.5 at scale (0.7, 0.8, 0), then restores the centered one to full
	/// size and alpha. It parses the position from the name: "DonwPitch3" gives 3, which selects
	/// idArr[2].
	/// </summary>
	private void SetGunlist(){
		for(int i=0;i<gunLists.Count;i++){
			gunLists[i].localScale = new Vector3(0.7f, 0.8f, 0);
			gunLists[i].GetComponent<UISprite>().alpha = 0.5f;
		}
		centeerChildScr.centeredObject.transform.localScale = new Vector3(1, 1, 1);
		centeerChildScr.centeredObject.transform.GetComponent<UISprite>().alpha = 1;
		curCenChild = centeerChildScr.centeredObject;
		selectedMainGun =  int.Parse(curCenChild.name.Replace("DonwPitch",string.Empty));
		Debug.Log (curCenChild.name);
	}
	/// <summary>
	/// All cases act on idArr[selectedMainGun-1], the weapon on the centered card.
	/// </summary>
	public void ResponsePreSliderChange(string btnName){
		WeaponR playerWpR = null;
		int[] idArr = null;
		switch(preScript.gunType){
		case TypeGun.All:
			idArr = WeaponManagerR.wpAll;
			break;
		case TypeGun.GUN:
			idArr = WeaponManagerR.wpGunIndex;
			break;
		case TypeGun.SNIPE:
			idArr = WeaponManagerR.wpSniperIndex;
			break;
		}
		switch(btnName){
		case "ClipPlus":
			playerWpR = GameR.weaponManager.GetWeapon(idArr[selectedMainGun-1]);
			// Clips can't be bought for an unowned weapon. Shop.Buy's result is added to the clip
			// count, and zero or less changes nothing.
			if(!playerWpR.active){
				ShowMessage.msg.showMsg(GameStringR.cantBuyBullet);
				return;
			}
			int clipPrice = playerWpR.getClipPrice();
			int actulyBuyVal = Shop.Buy(5, clipPrice);
			if(actulyBuyVal >0){
				playerWpR.setClips(playerWpR.clips+actulyBuyVal, false);
				ShowMainGun();
				GameR.gameSoundRes.PlayBuyBullet();
			}
			break;
		case "EquipBottom":
			// Refreshes Pre's main and sub display first, then this panel, so the equip button
			// turns into the "own" marker.
			GameR.weaponManager.EquipeGun(idArr[selectedMainGun-1]);
			preScript.ShowMainAndSubGun();
			ShowMainGun();
			GameR.gameSoundRes.PlayEquip();
			break;
		case "BuyWp":
			playerWpR = GameR.weaponManager.GetWeapon(idArr[selectedMainGun-1]);
			//buy it
			if(Shop.Buy(1, playerWpR.price)>0)
			{
				playerWpR.setActive(true, false);
				GameR.weaponManager.EquipeGun(idArr[selectedMainGun-1]);
				preScript.ShowMainAndSubGun();
				ShowMainGun();
				GameR.gameSoundRes.PlayUnlock();
				UpdateGunList();
			}
			break;
		case "UpdateBottom":
			playerWpR = GameR.weaponManager.GetWeapon(idArr[selectedMainGun-1]);
			//if it is not max level, can upgrade! 
			if(playerWpR.LV >= 5){
				ShowMessage.msg.showMsg(GameStringR.maxedLevel);
			}else{
				if(Shop.Buy(1, (int)(playerWpR.price*0.2f))>0){
					playerWpR.setLV(playerWpR.LV+1, false);
					preScript.ShowMainAndSubGun();
					ShowMainGun();
					GameR.gameSoundRes.PlayUpgrade();
					//instance effect
					Transform ef = Instantiate(GameEfResR.gameEfRes.upgradeEf) as Transform;
					ef.parent = upgradeEfParent;
					ef.localPosition = Vector3.zero;
					UpdateGunList();
				}
			}
			break;
		}
	}
}
