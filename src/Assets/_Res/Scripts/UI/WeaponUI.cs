/*
 * Drives the weapon screen: a scrollable list of weapon rows filtered by type, a detail panel for
 * the selected weapon, and buttons to equip, unlock, upgrade and buy clips. Every click goes
 * through WeaponBtnResponse, which reads BtnClick.btnname. wpArray holds the weapon indexes for
 * the current filter, and curSelectedGun is a position in that array, not a weapon index. Changing
 * the filter rebuilds the list with ShowWeaponList, then ShowWpProperties refreshes the details
 * and SelectTypeBtn highlights the type button.
 */
using UnityEngine;
using System.Collections;

public class WeaponUI : MonoBehaviour {
	
	public static WeaponUI weaponUIScript;
	
	public GameObject weaponObj;
	public Transform wpParent;
	public Transform weapon;
	public UIGrid uiGrid;		
	public UIScrollView uiScrollView;
	/// <summary>
	/// Row clones made by ShowWeaponList; they are destroyed and rebuilt on each call.
	/// </summary>
	private ArrayList wpInsArray=new ArrayList();
	private int curSelectedGun=0;
	public QWPType qwpType=QWPType.ALLWP;
	
	public int[] wpArray;
	
	public UILabel damage;	
	public UILabel wpName;
	public UILabel fRate;	
	public UILabel reload;	
	public UILabel clipCapacity;	
	public UILabel clipSize;
	
	public UILabel unlockPrice;
	public UILabel unlockYuan;
	public GameObject equipBtn;
	public GameObject equip;
	public GameObject[] lvs;	
	public UILabel upgradeTo;
	public UILabel upgradePrice;
	public UILabel maxedLv;
		
	public UISprite selectedWp;
	public UISprite[] wpTypeSprites;
	
	private float wpScaleX;
	private float wpScaleY;
	
	public Transform upgradeEf;
		
	public UISlider attackSlider;
	
    void Awake () {
		WeaponUI.weaponUIScript = this;
		
		// Ratio of the detail widget's size to the reference sprite's pixels. ShowWpProperties
		// applies it to every weapon sprite so all guns share one scale.
		wpScaleX = selectedWp.localSize.x/selectedWp.atlas.GetSprite("ak47_gold").width;
		wpScaleY = selectedWp.localSize.y/selectedWp.atlas.GetSprite("ak47_gold").height;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void WeaponBtnResponse()
	{
		string curBtnName = BtnClick.btnname;
		
		if(curBtnName.StartsWith("Weapon"))
		{
			// Rows are named "Weapon" plus their position in ShowWeaponList, so "Weapon3" selects
			// the fourth entry of wpArray and turns only that row green.
			int curBtnNameIndex = int.Parse(curBtnName.Replace("Weapon",string.Empty));
			
			for(int idx=0;idx<wpInsArray.Count;idx++)
			{			
				Transform wp = wpInsArray[idx] as Transform;
				
				UISprite nps = wp.GetComponent<UISprite>();
				if(idx==curBtnNameIndex)
				{
					nps.color=Color.green;
				}
				else
				{
					nps.color=Color.white;
				}
			}
			
			curSelectedGun = curBtnNameIndex;
			ShowWpProperties();
		}		
		else if(curBtnName.Equals("Equip"))
		{
			GameR.weaponManager.EquipeGun(wpArray[curSelectedGun]);			
			ShowWpProperties();
			GameR.gameSoundRes.PlayEquip();
		}
		else if(curBtnName.Equals("UnLockGold"))
		{
			WeaponR wpr = GameR.weaponManager.GetWeapon(wpArray[curSelectedGun]);
			// Weapons with a pay item unlock through the pay flow, which is handed the name
			// UnlockWeaponSuccess; that method only refreshes the display. Other weapons are
			// bought with coins and equipped at once.
			if(GameR.weaponManager.getPayItemName((GUNS)wpArray[curSelectedGun])!=null)
			{
				U3dCallAndroid.openPay(GameR.weaponManager.getPayItemName((GUNS)wpArray[curSelectedGun]),gameObject,"UnlockWeaponSuccess");
				
			}else{
				if(Shop.Buy(1, wpr.price)>0)
				{						
					wpr.setActive(true,false);				
					GameR.weaponManager.EquipeGun(wpArray[curSelectedGun]);				
					ShowWpProperties();				
				}
			}				
		} 
		else if(curBtnName.Equals("Upgrade"))
		{
			WeaponR wpr = GameR.weaponManager.GetWeapon(wpArray[curSelectedGun]);
			// Level 5 is the cap, matching the five level markers in ShowWpProperties.
			if(wpr.LV>=5){
				ShowMessage.msg.showMsg(GameStringR.maxedLevel);
			}else{				
				// An upgrade costs a fifth of the weapon's price: a price of 5000 costs 1000.
				if(Shop.Buy(1,(int)(wpr.price*0.2f))>0)
				{												
					wpr.setLV(wpr.LV+1,false);				
					ShowWpProperties();
					// The effect clone is parented to the panel and reset to its origin at scale
					// 1.
					Transform ef = Instantiate(upgradeEf) as Transform;
					ef.transform.parent = weaponObj.transform;
					ef.transform.localPosition = Vector3.zero;
					ef.transform.localScale = new Vector3(1,1,1);
					GameR.gameSoundRes.PlayUpgrade();
				}
			}
		}
		else if(curBtnName.Equals("ClipSprite"))
		{
			WeaponR wp = GameR.weaponManager.GetWeapon(wpArray[curSelectedGun]);
			// Clips can only be bought for unlocked weapons.
			if(!wp.active) {
				ShowMessage.msg.showMsg(GameStringR.cantBuyBullet);
				return;	
			}
			int perPrice = wp.getClipPrice();
			// The returned count is added to the clips, so it is treated as the number of clips
			// actually bought; zero adds none.
			int boughtClips = Shop.Buy(5,perPrice);
			if(boughtClips>0) {
				wp.setClips(wp.clips+boughtClips,false);
				
				ShowWpProperties();
				
				GameR.gameSoundRes.PlayBuyBullet();
			}
			
		}
		else if(curBtnName.Equals("0All"))
		{
			// Each type button resets the selection to position 0, since the new array may be
			// shorter than the old position. SelectTypeBtn uses the enum value as an index, so
			// wpTypeSprites must be ordered by QWPType.
			curSelectedGun = 0;
			qwpType = QWPType.ALLWP;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}
		else if(curBtnName.Equals("1HeavyWeapon"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.HeavyMachineGun;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}
		else if(curBtnName.Equals("2Pace"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.RIFLEWP;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}
		else if(curBtnName.Equals("3Scatter"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.SHOTGUN;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}
		else if(curBtnName.Equals("4Snipe"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.SNIPERWP;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}
		else if(curBtnName.Equals("5HandGun"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.HANDGUN;
			ShowWeaponList();
			ShowWpProperties();	
			SelectTypeBtn( (int)qwpType);		
		}
		else if(curBtnName.Equals("6MainGun"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.MAINGUN;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}
		else if(curBtnName.Equals("7SubGun"))
		{
			curSelectedGun = 0;
			qwpType = QWPType.SUBGUN;
			ShowWeaponList();
			ShowWpProperties();			
			SelectTypeBtn( (int)qwpType);
		}	
	}
	
	public void ShowWeapon(bool bShow)
	{		
		if(bShow)
		{
			weaponObj.SetActive(true);		
			// Reopening keeps the current filter and selection.
			ShowWeaponList();
			ShowWpProperties();
			SelectTypeBtn( (int)this.qwpType);			
		}
		else
		{
			weaponObj.SetActive(false);
		}	
	}
	
	public void ShowWeapon(QWPType qType)
	{
		curSelectedGun = 0;
		qwpType = qType;	
		weaponObj.SetActive(true);		
		ShowWeaponList();
		ShowWpProperties();
		SelectTypeBtn( (int)qType);
	}
		
	void ShowWeaponList() {
		// The template row stays hidden; only its clones are shown.
		weapon.gameObject.SetActive(false);
		foreach(Transform curInstance in wpInsArray)
		{
			DestroyObject(curInstance.gameObject);
		}
		wpInsArray.Clear();
		SwitchWpArray();
		for(int idx=0;idx<wpArray.Length;idx++)
		{
			Transform wp = Instantiate(weapon,weapon.position,weapon.rotation) as Transform;
				
			wp.parent = wpParent;		
			Vector3 v = weapon.localPosition;
			// Rows stack 76 units apart downward from the template: position 3 sits 228 below it.
			v.y-=idx*76;
			
			wp.localPosition = v;
			wp.localScale = weapon.localScale;
			
			Transform wpSprite = wp.FindChild("GunSprite");
			UISprite wpSpr = wpSprite.GetComponent<UISprite>();
			wpSpr.spriteName = GameR.weaponManager.GetWeapon(wpArray[idx]).spriteName;
			
			UISprite ps = wp.GetComponent<UISprite>();
			if(curSelectedGun==idx)
			{
				ps.color=Color.green;
			}
			else
			{
				ps.color=Color.white;
			}
												
			wp.gameObject.SetActive(true);
								
			wp.name="Weapon"+idx;
				
			wpInsArray.Add(wp);
		}		
		// Brings the scroll view back to its start after rebuilding.
		uiScrollView.ResetPosition();		
	}
	
	public void SwitchWpArray() 
	{
		// For any type not listed, wpArray is left unchanged.
		switch(qwpType) 
		{
			case QWPType.ALLWP:
			wpArray = WeaponManagerR.wpAll;
			break;
			case QWPType.HeavyMachineGun:
			wpArray = WeaponManagerR.wpHeavyMachineGunIndex;
			break;
			case QWPType.MAINGUN:
			wpArray = WeaponManagerR.mainGunIndex;
			break;
			case QWPType.RIFLEWP:
			wpArray = WeaponManagerR.wpRifleIndex;
			break;
			case QWPType.SHOTGUN:
			wpArray = WeaponManagerR.wpShotgunIndex;
			break;
			case QWPType.HANDGUN:
			wpArray = WeaponManagerR.wpHandgunIndex;
			break;
			case QWPType.SNIPERWP:
			wpArray = WeaponManagerR.wpSniperIndex;
			break;
			case QWPType.SUBGUN:
			wpArray = WeaponManagerR.subGunIndex;
			break;
		}		
	}
	
	void SelectTypeBtn(int typeIndex) {
		for(int idx=0;idx<this.wpTypeSprites.Length;idx++) 
		{
			if(idx==typeIndex) 
			{
				wpTypeSprites[idx].color = Color.green;
			}
			else
			{
				wpTypeSprites[idx].color = Color.white;
			}
		}
	}
		
	public void ShowWpProperties() 
	{
		// Requires a non-empty wpArray with curSelectedGun inside its bounds.
		WeaponR wpr = GameR.weaponManager.GetWeapon(wpArray[curSelectedGun]);
		
		damage.text = string.Empty+wpr.attackPower;
		wpName.text = wpr.name;
		fRate.text = string.Empty+wpr.FRATES;
		reload.text = string.Empty+wpr.RELOAD;
		clipCapacity.text = string.Empty+wpr.bulletsPerClip;
		clipSize.text = string.Empty+wpr.clips;
		
		if(wpr.active) 
		{
			// Unlocked weapons hide the unlock prices and show either the equipped mark or the
			// equip button.
			unlockYuan.transform.parent.gameObject.SetActive(false);
			if(GameR.weaponManager.CheckCurGunEquiped(wpArray[curSelectedGun])) 
			{
				equip.SetActive(true);
				equipBtn.SetActive(false);
			}
			else
			{
				equip.SetActive(false);
				equipBtn.SetActive(true);	
			}			
			upgradeTo.transform.parent.gameObject.SetActive(true);
			
			if(wpr.LV>=5) 
			{
				upgradeTo.gameObject.SetActive(false);
				upgradePrice.gameObject.SetActive(false);
				maxedLv.gameObject.SetActive(true);
			} 
			else 
			{
				upgradeTo.gameObject.SetActive(true);
				upgradePrice.gameObject.SetActive(true);
				maxedLv.gameObject.SetActive(false);
				
				upgradeTo.text=GameStringR.upgradeLv.Replace("$",string.Empty+(wpr.LV+1));
				// The same 20% that the Upgrade branch charges, shown as a float.
				upgradePrice.text = string.Empty+wpr.price*0.2f;	
			}
		}
		else 
		{
			unlockYuan.transform.parent.gameObject.SetActive(true);
			
			// Locked weapons show a yuan price when a pay item exists and a coin price otherwise;
			// the equip and upgrade controls are hidden.
			if(GameR.weaponManager.getPayItemName((GUNS)wpArray[curSelectedGun])!=null)
			{
				unlockYuan.text=string.Empty+wpr.rmb+GameStringR.yuan;
				unlockPrice.transform.parent.gameObject.SetActive(false);
				unlockYuan.gameObject.SetActive(true);	
			}else{
				unlockPrice.text=string.Empty+wpr.price;
				unlockPrice.transform.parent.gameObject.SetActive(true);
				unlockYuan.gameObject.SetActive(false);	
			}
			equip.SetActive(false);
			equipBtn.SetActive(false);
			upgradeTo.transform.parent.gameObject.SetActive(false);
		}
		
		// One marker per level, up to five, so lvs needs at least five entries.
		for(int idx=0;idx<5;idx++)
		{			
			if(idx<wpr.LV)
			{
				lvs[idx].SetActive(true);
			}
			else
			{
				lvs[idx].SetActive(false);
			}
		}
		
		selectedWp.spriteName=wpr.spriteName;
		selectedWp.width = (int)(wpScaleX*selectedWp.atlas.GetSprite(selectedWp.spriteName).width);
		selectedWp.height = (int)(wpScaleY*selectedWp.atlas.GetSprite(selectedWp.spriteName).height);		
		
		// The slider grows by 0.2 per level starting from 0.2: LV 0 gives 0.2 and LV 4 gives 1.0.
		attackSlider.value=wpr.LV*0.2f+0.2f;
	}
	
	public void UnlockWeaponSuccess()
	{
		ShowWpProperties();
		GameSoundResR.gameSoundRes.PlayUnlock();
		CommonUI.commonUIScript.UpdateCommon();
	}
	
	void OnDestroy() {
		weaponUIScript = null;
		print("Weapon UI Destroy");
	}
}
