/*
 * Shows and hides a coin purchase panel. Opening it remembers the current game state and switches
 * to GOLD; closing it restores the remembered state. On scene 0 the background and cover are shown
 * with the panel, and the cover is hidden again on close. A buy button starts an Android payment
 * whose result comes back through getCoinsRet, which refreshes the coin display.
 */
using System;
using UnityEngine;

//1.游戏主界面获得界面的UI界面
public class Gold : MonoBehaviour 
{
	public static Gold goldScript;
	public Transform goldObj;
	GameState preState;
	// Use this for initialization

	void Awake () 
	{
		goldScript = this;
		this.preState = GameR.gameState;
		// Hiding here also sets the game state to the value just read, so startup leaves the state
		// unchanged.
		ShowGold (false);
	}

	public void ShowGold (bool bShow) 
	{
		if (bShow) 
		{
			this.preState = GameR.gameState;
			this.goldObj.gameObject.SetActive (true);
			if (Application.loadedLevel == 0) 
			{
				BackG.bgScrpit.ShowBG (true);
				Cover.coverScript.ShowCover (true);
			} 
			GameR.SetGameState (GameState.GOLD);
		}
		else
		{
			if (Application.loadedLevel == 0) 
			{
				Cover.coverScript.ShowCover (false);
			}
			this.goldObj.gameObject.SetActive (false);
			GameR.SetGameState (this.preState);
		}
	}

	//===================================================
	void Start () 
	{
	}

	public void GoldResponse () 
	{
		string btnName = BtnClick.btnName;

		switch(btnName)
		{
		case "Close" :
			BtnClick.bPlayBtn=false;
			if (Application.loadedLevel == 0) {
				GameSoundResR.gameSoundRes.PlayBack ();
			}
			this.ShowGold (false);
			break;
		case "BuyButton":
			// The parent's name minus "Bottom" must parse as an integer: "Bottom2" gives 2 and the
			// coins1q item. Other numbers do nothing, and a non-numeric remainder makes int.Parse
			// throw.
			int index = int.Parse (UIButton.current.transform.parent.name.Replace ("Bottom", string.Empty));

			switch(index)
			{
			case 0:
					// The payment bridge is given this object and the method name, so getCoinsRet
					// must keep that exact name.
					U3dCallAndroid.openPay(PAYITEM.coins5b + "",gameObject,"getCoinsRet");
				break;
			case 1:
					U3dCallAndroid.openPay (PAYITEM.coins8b + "", gameObject, "getCoinsRet");
				break;
			case 2:
					U3dCallAndroid.openPay (PAYITEM.coins1q + "", gameObject, "getCoinsRet");
				break;
			case 3:
					U3dCallAndroid.openPay (PAYITEM.coins3q + "", gameObject, "getCoinsRet");
				break;
			case 4:
					U3dCallAndroid.openPay (PAYITEM.coins5q + "", gameObject, "getCoinsRet");
				break;
			default:
				break;
			}

			break;
		}
	}

	public void getCoinsRet()
	{
		if (Application.loadedLevel == 0) {
			CommonUI.commonUIScript.UpdateCommon ();
		} else {
			PlayUI.playUIScript.updatePlayData ();
		}
	}
}
