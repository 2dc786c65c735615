/*
 * Runs the starter pack popup, keyed to the bGift1 flag and the NEWPGIFT state. The show, close
 * and pay flow follows the other gift panels, except that the cover is used only in scene index 0.
 * The payment callback getNewPGiftRet grants an AK, selects it and adds coins and props. In scene
 * 0 it then refreshes the common UI; in any other scene it updates the play HUD and switches the
 * active weapon to the AK.
 */
using UnityEngine;
/// <summary>
/// 新手礼包
/// </summary>
public class NewPGiftUI : MonoBehaviour {

    public GameObject newpGiftUI;
    public TweenScale newpGiftScale;
    /// <summary>
    /// State from before the panel opened; the close path and the purchase callback both restore
    /// it.
    /// </summary>
    private GameState preState;
    public static NewPGiftUI newpGiftUIScript;
    public GameObject libaoObj;

    /// <summary>
    /// Only ever becomes false, so Update stops checking the flag once it has hidden the entry
    /// object.
    /// </summary>
    private bool bShowLiBao = true;

	// Use this for initialization
	void Start () {
        // This runs in Start rather than Awake, so newpGiftUIScript stays null until this object's
        // Start has run, and calls made before then find no instance.
        newpGiftUI.SetActive(false);
        newpGiftUIScript = this;
	}
	
	// Update is called once per frame
	void Update () {
        if (bShowLiBao)
        {
            if (PlayerRManager.player.bGift1)
            {
                bShowLiBao = false;
                libaoObj.SetActive(false);
            }
        }
	}
    /// <summary>
    /// 显示、隐藏NewPGiftUI
    /// </summary>
    public void ShowNewPGiftUI(bool bShow)
    {
        if (bShow)
        {
            if (PlayerRManager.player.bGift1)
            {
                return;
            }
            preState = GameR.gameState;
            GameR.SetGameState(GameState.NEWPGIFT);
            newpGiftUI.SetActive(true);
            newpGiftScale.ResetToBeginning();
            newpGiftScale.PlayForward();
            // The cover is shown only in scene index 0; in other scenes the panel opens without
            // it.
            if (Application.loadedLevel == 0)
            {
                Cover.coverScript.ShowCover(true);
            }
        }
        else
        {
            // The close path restores the state before hiding the panel, the reverse of the order
            // used when opening.
            GameR.SetGameState(preState);
            newpGiftUI.SetActive(false);
            if (Application.loadedLevel == 0)
            {
                Cover.coverScript.ShowCover(false);
            }
        }
    }

    public void NewPGiftBtnResponse()
    {
        string objName = BtnClick.btnname;

        if ("Close".Equals(objName))
        {
            ShowNewPGiftUI(false);
        }
        else if ("Get".Equals(objName))
        {
            U3dCallAndroid.openPay("" + PAYITEM.smallgift, gameObject, "getNewPGiftRet");
        }
    }

    public void getNewPGiftRet()
    {
        // Hides the entry object right away instead of waiting for Update to notice the flag.
        libaoObj.SetActive(false);
        PlayerRManager.player.setGift1(true);
        GameR.weaponManager.GetWeapon((int)GUNS.ak).setActive(true, false);
        GameR.weaponManager.EquipeGun((int)GUNS.ak);
        // Besides equipping the AK, makes it the player's current selected gun.
        PlayerRManager.player.setCurSelectedGun((int)GUNS.ak);
        // Adds to the current balance, e.g. 40 coins become 190.
        PlayerRManager.player.setCoins(PlayerRManager.player.coins + 150);

        // Uses variant 0 of the grenade and glove, where the bigger packs use 2; both gain 5 and
        // become selected.
        PropR p = GameR.propManager.getGrenade(0);
        p.setCount(p.count + 5, false);
        GameR.propManager.setCurSelectedGrenade(0);

        p = GameR.propManager.getGlove(0);
        p.setCount(p.count + 5, false);
        GameR.propManager.setCurSelectedGlove(0);

        p = GameR.propManager.getMedical();
        p.setCount(p.count + 5, false);

        p = GameR.propManager.getDecoy();
        p.setCount(p.count + 5, false);

        ShowMessage.msg.showMsg(GameStringR.getGift1Success);
        ShowNewPGiftUI(false);
        GameR.SetGameState(preState);

        // Scene 0 only needs the common UI updated. In play, the HUD is refreshed and the weapon
        // is switched so the granted AK is in hand at once.
        if (Application.loadedLevel == 0)
        {
            CommonUI.commonUIScript.UpdateCommon();
        }
        else 
        {
            PlayUI.playUIScript.updatePlayData();
            GameR.weaponManager.SwitchWeapon((int)GUNS.ak);
        }
    }
}
