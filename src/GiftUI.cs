/*
 * Runs the larger paid gift pack popup in the same way as the GIFT2 pack, but keyed to the bGift3
 * flag and the GIFT state. Update hides the entry objects, and ShowGiftUI refuses to open, once
 * the flag is set or any of the first four listed guns is active. Opening saves the current state,
 * switches to GIFT, replays the scale tween and shows the cover; closing undoes this. The Get
 * button pays for the biggift item and names getGiftRet3 as the callback, which grants guns, coins
 * and props and refreshes the UI.
 */
using UnityEngine;

/// <summary>
/// 礼包
/// </summary>
public class GiftUI : MonoBehaviour
{

    public GameObject giftUI;
    public TweenScale giftScale;
    /// <summary>
    /// State from before the panel opened; it is restored on close and compared with PRE after a
    /// purchase.
    /// </summary>
    private GameState preState;
    public static GiftUI giftUIScript;
    public GameObject[] liBaoObj;

    /// <summary>
    /// Five guns are listed; they are cast to int and used as weapon indices.
    /// </summary>
    private GUNS gift3_gun1 = GUNS.akhero;
    private GUNS gift3_gun2 = GUNS.sfgun;
    private GUNS gift3_gun3 = GUNS.bltgold;
    private GUNS gift3_gun4 = GUNS.dsr50;
    private GUNS gift3_gun5 = GUNS.awmglod;
    /// <summary>
    /// Only ever becomes false, so Update stops checking once the entry objects are hidden.
    /// </summary>
    private bool bShowLiBao = true;

    void Awake()
    {
        giftUIScript = this;
        giftUI.SetActive(false);
    }
    void Start()
    {
    }

    void Update()
    {
        if (bShowLiBao)
        {
            if ((PlayerRManager.player.bGift3)
                || GameR.weaponManager.GetWeapon((int)gift3_gun1).active
                || GameR.weaponManager.GetWeapon((int)gift3_gun2).active
                || GameR.weaponManager.GetWeapon((int)gift3_gun3).active
                || GameR.weaponManager.GetWeapon((int)gift3_gun4).active)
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
            if ((PlayerRManager.player.bGift3)
                || GameR.weaponManager.GetWeapon((int)gift3_gun1).active
                || GameR.weaponManager.GetWeapon((int)gift3_gun2).active
                || GameR.weaponManager.GetWeapon((int)gift3_gun3).active
                || GameR.weaponManager.GetWeapon((int)gift3_gun4).active)
            {
                return;
            }
            preState = GameR.gameState;
	    GameR.SetGameState(GameState.GIFT);
            giftUI.SetActive(true);
            // Resetting before playing makes each opening replay the scale-in from its start.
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
            // The enum is turned into its name by string concatenation before it reaches the
            // payment call.
            U3dCallAndroid.openPay("" + PAYITEM.biggift, gameObject, "getGiftRet3");
        }
    }

    public void getGiftRet3()
    {
        // Sets the pack flag first, so the ownership checks in Update and ShowGiftUI pass from now
        // on.
        PlayerRManager.player.setGift3(true);
        // Four of the listed guns are unlocked here before the equip calls below.
        GameR.weaponManager.GetWeapon((int)gift3_gun1).setActive(true, false);
        GameR.weaponManager.GetWeapon((int)gift3_gun2).setActive(true, false);
        GameR.weaponManager.GetWeapon((int)gift3_gun3).setActive(true, false);
        GameR.weaponManager.GetWeapon((int)gift3_gun4).setActive(true, false);

        // EquipeGun runs for all five listed guns, in the order written.
        GameR.weaponManager.EquipeGun((int)gift3_gun3);
        GameR.weaponManager.EquipeGun((int)gift3_gun1);
        GameR.weaponManager.EquipeGun((int)gift3_gun4);
        GameR.weaponManager.EquipeGun((int)gift3_gun2);
        GameR.weaponManager.EquipeGun((int)gift3_gun5);

        // Adds to the current balance, e.g. 40 coins become 1040.
        PlayerRManager.player.setCoins(PlayerRManager.player.coins + 1000);

        // Grenade and glove variant 2 each gain 5 and become the selected ones; medical and decoy
        // props only gain 5.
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

        ShowMessage.msg.showMsg(GameStringR.getGift3Success);
        // Closing restores the saved state before the PRE check below.
        ShowGiftUI(false);

        CommonUI.commonUIScript.UpdateCommon();

        // Refreshes the pre-game gun list only when the pack was bought from that screen.
        if (preState == GameState.PRE)
        {
            Pre.preScript.psc.UpdateGunList();
        }
    }
}
