/*
 * Drives a pre-battle loadout screen: it shows the selected main and sub gun, five equipment
 * slots, and a tabbed list of guns or items with buy and equip buttons. Clicks arrive through
 * PreResponse, which reads the button name from BtnClick.btnName and either handles it here or
 * passes it to PreSliderChange. Three shared fields hold the tab state: gunType records which top
 * tab is open, myItemType records which item sub-list is showing, and isPress blocks sub-list
 * switching while a 0.5 second slide-in runs. Each item sub-list has its own tween list, and the
 * shared tweens field is pointed at one of them before TweenPlay replays it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Item sub-lists on the item page; NULL means no sub-list is showing, so the next item button
/// click always rebuilds one.
/// </summary>
public enum ItemType
{
	GRE,
	CLO,
	GLO,
	MED,
	DEC,
	NULL
}

public class Pre : MonoBehaviour
{

	/// <summary>
	/// Paired by index with titlesT: for the selected tab, the titlesF entry is hidden and the
	/// titlesT entry is shown.
	/// </summary>
	public List<GameObject> titlesF = new List<GameObject> ();
	public List<GameObject> titlesT = new List<GameObject> ();

	public List<UITweener> tweensEnter = new List<UITweener> ();
	/// <summary>
	/// Holds the same list object as one of the five per-type lists below once one of the *Out
	/// coroutines has run, so TweenPlay replays that sub-list's cards.
	/// </summary>
	public List<UITweener> tweens = new List<UITweener> ();
	public List<UITweener> tweenGre = new List<UITweener> ();
	public List<UITweener> tweenCloth = new List<UITweener> ();
	public List<UITweener> tweenGloves = new List<UITweener> ();
	public List<UITweener> tweenMedical = new List<UITweener> ();
	public List<UITweener> tweenDecoy = new List<UITweener> ();

	public PreSliderChange psc;
	public static Pre preScript;

	public Transform preObj;

	public GameObject gun;
	public GameObject gunScrollView;
	public GameObject item;
	/// <summary>
	/// Top tab currently open. ShowPre resets it to All, ShowGuns sets GUN, ShowItem sets ITEM, and
	/// the sniper branch sets SNIPE.
	/// </summary>
	public TypeGun gunType;

	//state Item
	private bool isPress = true;

	/// <summary>
	/// Sub-list currently showing. GouBottom and BuyBottom use it to decide which prop collection
	/// the clicked row index refers to.
	/// </summary>
	public ItemType myItemType = ItemType.CLO;

	//Sprite
	public UISprite mainSprite;
	public UILabel mainName;
	public GameObject[] mainStars;
	public UILabel mainLv;

	public UISprite subSprite;
	public UILabel subName;
	public GameObject[] subStars;
	public UILabel subLv;

	/// <summary>
	/// Five equipment slots in this order: grenade, armor, gloves, medical, decoy. Each must have
	/// children named "item" and "Plus".
	/// </summary>
	public Transform[] props;

	void Awake ()
	{
		// Static handle so other scripts reach this screen through Pre.preScript. If more than one
		// instance wakes, the last one replaces the earlier ones.
		preScript = this;
		psc = GetComponent<PreSliderChange> ();
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Each slot shows the selected prop's sprite when its count is above zero; otherwise it shows
	/// the "Plus" placeholder. Medical and decoy come from single getters, not from a selection.
	/// </summary>
	public void ShowProps ()
	{
		PropR prop = GameR.propManager.getCurSelectedGrenades ();
		Transform item = props [0].FindChild ("item");
		Transform plus = props [0].FindChild ("Plus");
		if (prop.count > 0) {
			item.gameObject.SetActive (true);
			plus.gameObject.SetActive (false);
			item.GetComponent<UISprite> ().spriteName = prop.spriteName;
		} else {
			item.gameObject.SetActive (false);
			plus.gameObject.SetActive (true);
		}

		prop = GameR.propManager.getCurSelectedArmor ();
		item = props [1].FindChild ("item");
		plus = props [1].FindChild ("Plus");
		if (prop.count > 0) {
			item.gameObject.SetActive (true);
			plus.gameObject.SetActive (false);
			item.GetComponent<UISprite> ().spriteName = prop.spriteName;
		} else {
			item.gameObject.SetActive (false);
			plus.gameObject.SetActive (true);
		}

		prop = GameR.propManager.getCurSelectedGloves ();
		item = props [2].FindChild ("item");
		plus = props [2].FindChild ("Plus");
		if (prop.count > 0) {
			item.gameObject.SetActive (true);
			plus.gameObject.SetActive (false);
			item.GetComponent<UISprite> ().spriteName = prop.spriteName;
		} else {
			item.gameObject.SetActive (false);
			plus.gameObject.SetActive (true);
		}

		prop = GameR.propManager.getMedical ();
		item = props [3].FindChild ("item");
		plus = props [3].FindChild ("Plus");
		if (prop.count > 0) {
			item.gameObject.SetActive (true);
			plus.gameObject.SetActive (false);
			item.GetComponent<UISprite> ().spriteName = prop.spriteName;
		} else {
			item.gameObject.SetActive (false);
			plus.gameObject.SetActive (true);
		}

		prop = GameR.propManager.getDecoy ();
		item = props [4].FindChild ("item");
		plus = props [4].FindChild ("Plus");
		if (prop.count > 0) {
			item.gameObject.SetActive (true);
			plus.gameObject.SetActive (false);
			item.GetComponent<UISprite> ().spriteName = prop.spriteName;
		} else {
			item.gameObject.SetActive (false);
			plus.gameObject.SetActive (true);
		}
	}

	public void ShowMainAndSubGun ()
	{
		// mainStars and subStars need at least five entries. With LV 3, stars 0–2 are on and 3–4
		// are off. Levels above 5 still light only five stars, but the label shows the real level.
		WeaponR weapon = GameR.weaponManager.GetWeapon (PlayerRManager.player.curSelectedMainGun);
		mainSprite.spriteName = weapon.spriteName;
		mainName.text = weapon.name;
		for (int i = 0; i < 5; i++) {
			if (i < weapon.LV) {
				mainStars [i].SetActive (true);
			} else {
				mainStars [i].SetActive (false);
			}
		}
		mainLv.text = "LV." + weapon.LV;

		weapon = GameR.weaponManager.GetWeapon (PlayerRManager.player.curSelectedSubGun);
		subSprite.spriteName = weapon.spriteName;
		subName.text = weapon.name;
		for (int i = 0; i < 5; i++) {
			if (i < weapon.LV) {
				subStars [i].SetActive (true);
			} else {
				subStars [i].SetActive (false);
			}
		}
		subLv.text = "LV." + weapon.LV;
	}

	/// <summary>
	/// Opens the screen on the gun page, or closes it. The gun list is rebuilt only when the tab
	/// was not already All, but the main gun display is always refreshed.
	/// </summary>
	public void ShowPre (bool bShow)
	{
		if (bShow) {
			BackG.bgScrpit.ShowBG (true);
			this.preObj.gameObject.SetActive (true);
			EnterTweenPlay ();

			GameR.SetGameState (GameState.PRE);

			gun.SetActive (true);
			item.SetActive (false);
			if(gunType != TypeGun.All){
				gunType = TypeGun.All;
				psc.ShowGunList ();
			}
			psc.ShowMainGun ();

			ShowMainAndSubGun ();
			ShowProps ();

			// Passing -1 makes every titlesF entry visible and every titlesT entry hidden, so no
			// tab is highlighted.
			SetTitleFalse (-1);
			SetTitleTrue (-1);


		} else {
			this.preObj.gameObject.SetActive (false);
			// Clearing the sub-list here means the first item button click after reopening is not
			// skipped by the same-type check.
			myItemType = ItemType.NULL;
		}
	}

	/// <summary>
	/// Opens directly on the item page. Unlike ShowPre, it does not touch gunType or isPress; they
	/// keep whatever values they had last.
	/// </summary>
	public void ShowPre2 (bool bShow)
	{
		if (bShow) {
			BackG.bgScrpit.ShowBG (true);
			this.preObj.gameObject.SetActive (true);
			EnterTweenPlay ();

			GameR.SetGameState (GameState.PRE);
				
			gun.SetActive (false);
			item.SetActive (true);
			
			ShowMainAndSubGun ();
			ShowProps ();
			
			SetTitleFalse (-1);
			SetTitleTrue (-1);
		} else {
			this.preObj.gameObject.SetActive (false);
			myItemType = ItemType.NULL;
		}

	}

	//顶部动画执行
	private void EnterTweenPlay ()
	{
		for (int i = 0; i < tweensEnter.Count; i++) {
			tweensEnter [i].ResetToBeginning ();
			tweensEnter [i].PlayForward ();
		}
	}

	/// <summary>
	/// Replays whichever list tweens currently refers to, so it must run after one of the *Out
	/// coroutines has reassigned tweens.
	/// </summary>
	private void TweenPlay ()
	{
		for (int i = 0; i < tweens.Count; i++) {
			tweens [i].ResetToBeginning ();
			tweens [i].PlayForward ();
		}
	}

	public void PreResponse ()
	{
		string btnname = BtnClick.btnName;

		Debug.Log (btnname);

		//Btn Title 第一个list TitleF 还有TitleT
		switch (btnname) {
		// Reselecting the tab that is already open does nothing. ShowGuns sets gunType to GUN
		// before the gun list is rebuilt.
		case "UpSpritejiqiang":
			if (gunType != TypeGun.GUN) {
				SetTitleFalse (0);
				SetTitleTrue (0);
				ShowGuns ();
				psc.ShowGunList ();
				psc.ShowMainGun ();
			}
			break;
		case "UpSpriteJuji":
      Debug.Log(gunType);
			if (gunType != TypeGun.SNIPE) {
				SetTitleFalse (1);
				SetTitleTrue (1);
				ShowGuns ();
				// ShowGuns has just set GUN, so SNIPE is written afterwards. That way SNIPE is the
				// value in place when the PreSliderChange calls below run.
				gunType = TypeGun.SNIPE;
				psc.ShowGunList ();
				psc.ShowMainGun ();
			}
			break;
		// Opens the item page on the grenade list. Unlike the Item buttons, it does not check
		// isPress.
		case "UpSpritedaoju":
			if (gunType != TypeGun.ITEM) {
        SetTitleFalse(2);
        SetTitleTrue(2);
				ShowItem ();
				ShowGres ();
				// StartCoroutine runs GreOut up to its first yield right away. So tweens already
				// refers to tweenGre, and the cards are back at their start position, when
				// TweenPlay runs next.
				StartCoroutine (GreOut ());
				TweenPlay ();
			}
			break;
		case "Item0":
      SetTitleFalse(2);
      SetTitleTrue(2);
			// Coming from another tab, myItemType is reset to NULL. ShowItem has also set isPress
			// to true, so the check below always passes and the list is built.
			if (gunType != TypeGun.ITEM) {
				ShowItem ();
				myItemType = ItemType.NULL;
			}
			// Skipped when grenades are already showing or a slide-in from the last 0.5 seconds is
			// still locking input. Item1–Item4 follow the same pattern for their own types.
			if (myItemType != ItemType.GRE && isPress) {
				ShowGres ();
				StartCoroutine (GreOut ());
				TweenPlay ();
			}
			break;
		case "Item1":
      SetTitleFalse(2);
      SetTitleTrue(2);
			if (gunType != TypeGun.ITEM) {
				ShowItem ();
				myItemType = ItemType.NULL;
			}
			if (myItemType != ItemType.CLO && isPress) {
				ShowArmors ();
				StartCoroutine (ClothOut ());
				TweenPlay ();
			}
			break;
		case "Item2":
      SetTitleFalse(2);
      SetTitleTrue(2);
			if (gunType != TypeGun.ITEM) {
				ShowItem ();
				myItemType = ItemType.NULL;
			}
			if (myItemType != ItemType.GLO && isPress) {
				ShowGloves ();
				StartCoroutine (GlovesOut ());
				TweenPlay ();
			}
			break;
		case "Item3":
			SetTitleFalse (2);
			SetTitleTrue (2);
			if (gunType != TypeGun.ITEM) {
				ShowItem ();
				myItemType = ItemType.NULL;
			}
			if (myItemType != ItemType.MED && isPress) {
				ShowMedical ();
				StartCoroutine (MedicalOut ());
				TweenPlay ();
			}
			break;
		case "Item4":
			SetTitleFalse (2);
			SetTitleTrue (2);
			if (gunType != TypeGun.ITEM) {
				ShowItem ();
				myItemType = ItemType.NULL;
			}
			if (myItemType != ItemType.DEC && isPress) {
				ShowDecoy ();
				StartCoroutine (DecoyOut ());
				TweenPlay ();
			}
			break;
		case "GouBottom":				//Props
			// The row index comes from the parent object's name with "Bar" removed; for example,
			// "Bar2" gives 2. A name that leaves non-digits makes int.Parse throw.
			int index = int.Parse (UIButton.current.transform.parent.name.Replace ("Bar", string.Empty));
			// Only armor, gloves and grenades have a selection; equip clicks on the medical or
			// decoy list do nothing.
			switch (myItemType) {
			case ItemType.CLO:
				GameR.propManager.setCurSelectedArmor (index);
				ShowProps ();
				break;
			case ItemType.GLO:
				GameR.propManager.setCurSelectedGlove (index);
				ShowProps ();
				break;
			case ItemType.GRE:
				GameR.propManager.setCurSelectedGrenade (index);
				ShowProps ();
				break;
			default:
				break;
			}
			break;
		case "BuyBottom":

			int theGouIndex = int.Parse (UIButton.current.transform.parent.name.Replace ("Bar", string.Empty));
			PropR prop = null;
		  int count = 0;
			
			switch (myItemType) {
			case ItemType.CLO:
				prop = GameR.propManager.getArmor (theGouIndex);
        // Shop.Buy gets a quantity and a unit price, and the prop count only goes up when it
        // returns a positive count. Grenades and medical are bought five at a time, which matches
        // the price×5 shown in their lists.
        count = Shop.Buy(1, prop.price);
        if(count > 0) { prop.setCount(prop.count + count, false); }
				// The slots are refreshed first, then the list, so both the slot icon and the
				// row's QTY label show the new count.
				ShowProps ();
				ShowArmors ();
				break;
			case ItemType.GLO:
				prop = GameR.propManager.getGlove (theGouIndex);
				count = Shop.Buy(1, prop.price);
        if(count > 0) { prop.setCount(prop.count + count, false);}
				ShowProps ();
				ShowGloves ();
				break;
			case ItemType.GRE:
				prop = GameR.propManager.getGrenade (theGouIndex);
				count = Shop.Buy(5, prop.price);
        if(count > 0) { prop.setCount(prop.count + count, false);}
				ShowProps ();
				ShowGres ();
				break;
			case ItemType.MED:
				// Medical and decoy have a single prop each, so the row index is ignored for them.
				prop = GameR.propManager.getMedical ();
				count = Shop.Buy(5, prop.price);
        if(count > 0) { prop.setCount(prop.count + count, false);}
				ShowProps ();
				ShowMedical ();
				break;
			case ItemType.DEC:
				prop = GameR.propManager.getDecoy ();
				count = Shop.Buy(1, prop.price);
        if(count > 0) { prop.setCount(prop.count + count, false);}
				ShowProps ();
				ShowDecoy ();
				break;
			default:
				break;
			}
			break;
		default:
			// Any other button name, such as a gun list entry, is handled by PreSliderChange.
			psc.ResponsePreSliderChange (btnname);
			break;
		}
	}

	/// <summary>
	/// The index must be -1 or a valid position in titlesF; any other value throws.
	/// </summary>
	private void SetTitleFalse (int index)
	{
		for (int i = 0; i < titlesF.Count; i++) {
			titlesF [i].SetActive (true);
		}
		if (index != -1) {
			titlesF [index].SetActive (false);
		}
	}

	private void SetTitleTrue (int index)
	{
		for (int i = 0; i < titlesT.Count; i++) {
			titlesT [i].SetActive (false);
		}
		if (index != -1) {
			titlesT [index].SetActive (true);
		}
	}

	private void ShowGuns ()
	{
		gun.SetActive (true);
		gunScrollView.SetActive (true);
		item.SetActive (false);
		gunType = TypeGun.GUN;
	}

	/// <summary>
	/// Resetting isPress clears any lockout left by a slide-in that was cut off by switching tabs.
	/// </summary>
	private void ShowItem ()
	{
		isPress = true;

		gun.SetActive (false);
		gunScrollView.SetActive (false);
		item.SetActive (true);
		gunType = TypeGun.ITEM;
	}

	/// <summary>
	/// Locks sub-list switching for 0.5 seconds while the grenade cards slide in. myItemType is set
	/// before the wait, so a repeat click during the wait is rejected by both checks. ClothOut,
	/// GlovesOut, MedicalOut and DecoyOut do the same for their lists.
	/// </summary>
	IEnumerator GreOut ()
	{
		isPress = false;
		tweens = tweenGre;

		ResetPostionAll ();
		myItemType = ItemType.GRE;
		yield return new WaitForSeconds (0.5f);

		isPress = true;
	}
	
	IEnumerator ClothOut ()
	{
		isPress = false;
		tweens = tweenCloth;
		
		ResetPostionAll ();
		myItemType = ItemType.CLO;
		yield return new WaitForSeconds (0.5f);
		
		isPress = true;
	}
	
	IEnumerator GlovesOut ()
	{
		isPress = false;
		tweens = tweenGloves;
		
		ResetPostionAll ();
		myItemType = ItemType.GLO;
		yield return new WaitForSeconds (0.5f);
		
		isPress = true;
	}
	
	IEnumerator MedicalOut ()
	{
		isPress = false;
		tweens = tweenMedical;
		
		ResetPostionAll ();
		myItemType = ItemType.MED;
		yield return new WaitForSeconds (0.5f);
		
		isPress = true;
	}
	
	IEnumerator DecoyOut ()
	{
		isPress = false;
		tweens = tweenDecoy;
		
		ResetPostionAll ();
		myItemType = ItemType.DEC;
		yield return new WaitForSeconds (0.5f);
		
		isPress = true;
	}

	/// <summary>
	/// Row i is filled from grenade i, so tweenGre must not have more rows than the prop manager
	/// has grenades. The price shown is for a pack of five.
	/// </summary>
	private void ShowGres ()
	{
		for (int i = 0; i < tweenGre.Count; i++) {
			PropR prop = GameR.propManager.getGrenade (i);
			tweenGre [i].transform.FindChild ("Count").GetComponent<UILabel> ().text = GameStringR.QTY+prop.count;
			tweenGre [i].transform.FindChild ("Desc").GetComponent<UILabel> ().text = prop.desc;
			tweenGre [i].transform.FindChild ("Name").GetComponent<UILabel> ().text = prop.name;
			tweenGre [i].transform.FindChild ("BuyBottom").FindChild ("price").GetComponent<UILabel> ().text = string.Empty + prop.price*5;
			tweenGre [i].transform.FindChild ("ItemBottom").FindChild ("item").GetComponent<UISprite> ().spriteName = prop.spriteName;
		}
	}

	private void ShowArmors ()
	{
		for (int i = 0; i < tweenCloth.Count; i++) {
			PropR prop = GameR.propManager.getArmor (i);
			tweenCloth [i].transform.FindChild ("Count").GetComponent<UILabel> ().text = GameStringR.QTY+prop.count;
			tweenCloth [i].transform.FindChild ("Desc").GetComponent<UILabel> ().text = prop.desc;
			tweenCloth [i].transform.FindChild ("Name").GetComponent<UILabel> ().text = prop.name;
			tweenCloth [i].transform.FindChild ("BuyBottom").FindChild ("price").GetComponent<UILabel> ().text = string.Empty + prop.price;
			tweenCloth [i].transform.FindChild ("ItemBottom").FindChild ("item").GetComponent<UISprite> ().spriteName = prop.spriteName;
		}
	}

	private void ShowGloves ()
	{
		for (int i = 0; i < tweenGloves.Count; i++) {
			PropR prop = GameR.propManager.getGlove (i);
			tweenGloves [i].transform.FindChild ("Count").GetComponent<UILabel> ().text = GameStringR.QTY+prop.count;
			tweenGloves [i].transform.FindChild ("Desc").GetComponent<UILabel> ().text = prop.desc;
			tweenGloves [i].transform.FindChild ("Name").GetComponent<UILabel> ().text = prop.name;
			tweenGloves [i].transform.FindChild ("BuyBottom").FindChild ("price").GetComponent<UILabel> ().text = string.Empty + prop.price;
			tweenGloves [i].transform.FindChild ("ItemBottom").FindChild ("item").GetComponent<UISprite> ().spriteName = prop.spriteName;
		}
	}

	private void ShowMedical ()
	{
		for (int i = 0; i < tweenMedical.Count; i++) {
			// Every row in this list shows the same single medical prop. The price is multiplied
			// by 5 to match the five-pack that BuyBottom buys.
			PropR prop = GameR.propManager.getMedical ();
			tweenMedical [i].transform.FindChild ("Count").GetComponent<UILabel> ().text = GameStringR.QTY+prop.count;
			tweenMedical [i].transform.FindChild ("Desc").GetComponent<UILabel> ().text = prop.desc;
			tweenMedical [i].transform.FindChild ("Name").GetComponent<UILabel> ().text = prop.name;
			tweenMedical [i].transform.FindChild ("BuyBottom").FindChild ("price").GetComponent<UILabel> ().text = string.Empty + prop.price*5;
			tweenMedical [i].transform.FindChild ("ItemBottom").FindChild ("item").GetComponent<UISprite> ().spriteName = prop.spriteName;
		}
	}

	private void ShowDecoy ()
	{
		for (int i = 0; i < tweenDecoy.Count; i++) {
			// Every row in this list shows the same single decoy prop, priced per unit.
			PropR prop = GameR.propManager.getDecoy ();
			tweenDecoy [i].transform.FindChild ("Count").GetComponent<UILabel> ().text = GameStringR.QTY+prop.count;
			tweenDecoy [i].transform.FindChild ("Desc").GetComponent<UILabel> ().text = prop.desc;
			tweenDecoy [i].transform.FindChild ("Name").GetComponent<UILabel> ().text = prop.name;
			tweenDecoy [i].transform.FindChild ("BuyBottom").FindChild ("price").GetComponent<UILabel> ().text = string.Empty + prop.price;
			tweenDecoy [i].transform.FindChild ("ItemBottom").FindChild ("item").GetComponent<UISprite> ().spriteName = prop.spriteName;
		}
	}

	/// <summary>
	/// Puts every card of all five lists back at local position (550, 108), with z set to 0 by the
	/// Vector2-to-Vector3 conversion. This way the next PlayForward starts from the same place
	/// whichever list was showing before.
	/// </summary>
	private void ResetPostionAll ()
	{
		for (int i = 0; i < tweenCloth.Count; i++) {
			tweenCloth [i].gameObject.transform.localPosition = new Vector2 (550, 108);
		}
		for (int i = 0; i < tweenGloves.Count; i++) {
			tweenGloves [i].gameObject.transform.localPosition = new Vector2 (550, 108);
		}
		for (int i = 0; i < tweenMedical.Count; i++) {
			tweenMedical [i].gameObject.transform.localPosition = new Vector2 (550, 108);
		}
		for (int i = 0; i < tweenDecoy.Count; i++) {
			tweenDecoy [i].gameObject.transform.localPosition = new Vector2 (550, 108);
		}
		for (int i = 0; i < tweenGre.Count; i++) {
			tweenGre [i].gameObject.transform.localPosition = new Vector2 (550, 108);
		}
	}
}
