/*
 * Runs a paid gift pack popup. Until its check first passes, Update hides the pack's entry objects
 * if the player already has the pack flag or owns any of the four listed guns. ShowGiftUI refuses
 * to open under the same test. Opening saves the current game state, switches to GIFT2, replays
 * the scale tween and shows the cover; closing reverses these steps and restores the saved state.
 * The Get button starts a payment and names getGiftRet2 on this object as the callback. That
 * callback grants guns, coins and props, closes the panel and refreshes the UI.
 */
using UnityEngine;

/// <summary>
/// 礼包
/// </summary>
public class Gift2UI : MonoBehaviour
{

    public GameObject giftUI;
    public TweenScale giftScale;
    /// <summary>
    /// State from before the panel opened; it is restored on close and checked after a purchase to
    /// decide whether the pre-game gun list needs a refresh.
    /// </summary>
    private GameState preState;
    public static Gift2UI giftUIScript;
    public GameObject[] liBaoObj;

    /// <summary>
    /// The pack's guns, cast to int and used as weapon indices by the weapon manager.
    /// </summary>
    private GUNS gift2_gun1 = GUNS.wa2000;
    private GUNS gift2_gun2 = GUNS.awpaj;
    private GUNS gift2_gun3 = GUNS.m4hero;
    private GUNS gift2_gun4 = GUNS.m249;

    /// <summary>
    /// Only ever becomes false, so the ownership check and the hiding of the entry objects stop
    /// after they first succeed.
    /// </summary>
    private bool bShowLiBao = true;

    void Awake()
    {
        giftUIScript = this;
        giftUI.SetActive(false);
    }

    void Update()
    {
        if (bShowLiBao)
        {
            if ( (PlayerRManager.player.bGift2)
                || GameR.weaponManager.GetWeapon((int)gift2_gun1).active
                || GameR.weaponManager.GetWeapon((int)gift2_gun2).active
                || GameR.weaponManager.GetWeapon((int)gift2_gun3).active
                || GameR.weaponManager.GetWeapon((int)gift2_gun4).active)
            {
                for (int i = 0; i < liBaoObj.Length; i++)
                {
                    liBaoObj[i].SetActive(false);
                }
                bShowLiBao = false;
            }
        }
    }
    /// <summary>
    /// 显示、隐藏LiBaoUI
    /// </summary>
    public void ShowGiftUI(bool bShow)
    {
        if (bShow)
        {
            if ((PlayerRManager.player.bGift2)
                || GameR.weaponManager.GetWeapon((int)gift2_gun1).active
                || GameR.weaponManager.GetWeapon((int)gift2_gun2).active
                || GameR.weaponManager.GetWeapon((int)gift2_gun3).active
                || GameR.weaponManager.GetWeapon((int)gift2_gun4).active)
            {
                return;
            }
            preState = GameR.gameState;
            GameR.SetGameState(GameState.GIFT2);
            giftUI.SetActive(true);
            // Resetting before PlayForward makes the pop-in animation start over each time the
            // panel opens, instead of resuming from where the last play ended.
            giftScale.ResetToBeginning();
            giftScale.PlayForward();

            Cover.coverScript.ShowCover(true);
        }
        else
        {
            giftUI.SetActive(false);
            Cover.coverScript.ShowCover(false);
            GameR.SetGameState(preState);
        }
    }

    public void GiftBtnResponse()
    {
        string objName = BtnClick.btnname;


        if ("Close".Equals(objName))
        {
            ShowGiftUI(false);
        }
        else if ("Get".Equals(objName))
        {
            // Concatenating with an empty string turns the enum into its name, so the payment
            // receives the item as text.
            U3dCallAndroid.openPay("" + PAYITEM.supergift, gameObject, "getGiftRet2");
        }
    }

    public void getGiftRet2()
    {
        // The flag is set first, so Update and ShowGiftUI treat the pack as bought from here on.
        PlayerRManager.player.setGift2(true);
        // Each gun is unlocked before the EquipeGun calls below equip it.
        GameR.weaponManager.GetWeapon((int)gift2_gun1).setActive(true, false);
        GameR.weaponManager.GetWeapon((int)gift2_gun2).setActive(true, false);
        GameR.weaponManager.GetWeapon((int)gift2_gun3).setActive(true, false);
        GameR.weaponManager.GetWeapon((int)gift2_gun4).setActive(true, false);

        GameR.weaponManager.EquipeGun((int)gift2_gun3);
        GameR.weaponManager.EquipeGun((int)gift2_gun1);
        GameR.weaponManager.EquipeGun((int)gift2_gun4);
        GameR.weaponManager.EquipeGun((int)gift2_gun2);

        // Adds to the current balance, e.g. 250 coins become 1250.
        PlayerRManager.player.setCoins(PlayerRManager.player.coins + 1000);

        // Grenade and glove variant 2 each gain 5 and become the current selection; medical and
        // decoy props only gain 5.
        PropR p = GameR.propManager.getGrenade(2);
        p.setCount(p.count + 5, false);
        GameR.propManager.setCurSelectedGrenade(2);

        p = GameR.propManager.getGlove(2);
        p.setCount(p.count + 5, false);
        GameR.propManager.setCurSelectedGlove(2);

        p = GameR.propManager.getMedical();
        p.setCount(p.count + 5, false);

        p = GameR.propManager.getDecoy();
        p.setCount(p.count + 5, false);

        ShowMessage.msg.showMsg(GameStringR.getGift2Success);
        // Closing restores preState, so the check below still sees the state the pack was opened
        // from.
        ShowGiftUI(false);

        CommonUI.commonUIScript.UpdateCommon();

        // The pre-game gun list is refreshed only when the pack was opened from that screen.
        if (preState == GameState.PRE)
        {
            Pre.preScript.psc.UpdateGunList();
        }
    }
}
