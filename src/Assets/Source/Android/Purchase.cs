/*
 * Credits coins for a finished purchase or an ad reward. PayItem maps each known item name to a
 * fixed coin amount, shows a message and fires the pending callback through U3dCallAndroid. On
 * every path it then calls resetCoinsTmp.
 */
using System;
using UnityEngine;

public class Purchase : MonoBehaviour{

	
	public void PayItemByAds(String coins) {
		try {
			// If the text does not parse, the exception is swallowed and the coin total stays
			// unchanged.
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+int.Parse(coins));
		}catch(Exception e) {
		}
	}

	public void PayItem(String payitem) {
		// Item names are matched against the PAYITEM enum names as strings. For example, coins8b
		// credits 825 and inserts 825 where the message text has $.
		if((""+PAYITEM.coins5b).Equals(payitem)) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+500);
			ShowMessage.msg.showMsg((GameStringR.getCoins).Replace("$",""+500));
			U3dCallAndroid.payRet();
		}else if((""+PAYITEM.coins8b).Equals(payitem)) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+825);
			ShowMessage.msg.showMsg((GameStringR.getCoins).Replace("$",""+825));
			U3dCallAndroid.payRet();
		}else if((""+PAYITEM.coins1q).Equals(payitem)) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+1500);
			ShowMessage.msg.showMsg((GameStringR.getCoins).Replace("$",""+1500));
			U3dCallAndroid.payRet();
		}else if((""+PAYITEM.coins3q).Equals(payitem)) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+3250);
			ShowMessage.msg.showMsg((GameStringR.getCoins).Replace("$",""+3250));
			U3dCallAndroid.payRet();
		}else if((""+PAYITEM.coins5q).Equals(payitem)) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins+5250);
			ShowMessage.msg.showMsg((GameStringR.getCoins).Replace("$",""+5250));
			U3dCallAndroid.payRet();
		}else {
			
			// An unknown item grants nothing but still fires the callback, so the waiting caller
			// is always released.
			U3dCallAndroid.payRet();
		}
		U3dCallAndroid.resetCoinsTmp();
	}
}
