/*
 * Shows a redeem-code panel over the shared cover, submits the typed code through a coroutine and
 * handles the reply. ShowCode remembers the game state when it opens the panel and restores it on
 * close, so the panel should be opened before it is closed. CodeResponse acts on the name of the
 * last clicked button. The confirm path passes this GameObject and the handler's name to
 * exchangeGood, and ExchangeCodeHttpRet then reads the outcome from static fields on
 * GameManagerInterface.
 */
using UnityEngine;
using System.Collections.Generic;
public class Code : MonoBehaviour
{

    public static Code codeScript;
    public Transform codeObj;
    public UILabel input;
    /// <summary>
    /// State that was active before the panel opened; ShowCode(false) restores it, so it still
    /// holds the enum's default if the panel is closed without first being opened.
    /// </summary>
    private GameState preSta;

	private static Dictionary<string, int> eo;

    void Awake()
    {
        codeScript = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void ShowCode(bool bShow)
    {
        if(bShow)
        {
            codeObj.gameObject.SetActive(true);
            Cover.coverScript.ShowCover(true);
            preSta = GameR.gameState;
            GameR.SetGameState(GameState.CODE);
        }
        else
        {
            codeObj.gameObject.SetActive(false);
            Cover.coverScript.ShowCover(false);
            GameR.SetGameState(preSta);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 按键响应函数
    /// </summary>
    public void CodeResponse()
    {
        string objName = BtnClick.btnName;
        switch (objName)      //x系按钮，直接隐藏界面
        {
            case "XSprite":
                BtnClick.bPlayBtn = false;
                GameSoundResR.gameSoundRes.PlayBack();

                ShowCode(false);
                break;
            case "ConfirmButton":
                // Sends the raw label text and the player's game id; the result comes back through
                // the method named here, on this object.
                StartCoroutine(GameR.gameManagerInterface.exchangeGood(input.text, PlayerRManager.player.gameid, gameObject, "ExchangeCodeHttpRet"));
                break;
            default:
                break;
        }
    }

    // 领取兑换码礼包
    private void ExchangeCodeHttpRet()
    {
        // Drops a late reply once the player has left the panel, for example after closing it with
        // the X button before the request finished.
        if (GameR.gameState != GameState.CODE)
        {
            return;
        }
        // 成功
        if (GameManagerInterface.ret == 0)
        {

            // A ret of 0 means success: the returned good id is shown, then granted through
            // PayItem, before the panel closes.
            ShowMessage.msg.showMsg(GameManagerInterface.good_id);
            GameR.purchase.PayItem(GameManagerInterface.good_id);


            ShowCode(false);
            GameR.SetGameState(preSta);
        }
        else if (GameManagerInterface.ret == -1)
        {
            // A ret of -1 leaves the panel open with no message; any other value is reported as an
            // invalid code.
            return;
        }
        // 无效兑换码
        else
        {
            ShowMessage.msg.showMsg(GameStringR.invalidCode);
        }
    }

}
