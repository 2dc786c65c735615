/*
 * For example, buying 3 at price 50 costs 150: with at least 150 coins it deducts them, shows the
 * message with 150 in place of $, and returns 3. A count of 0 costs nothing and returns 0.
 */
using UnityEngine;

//购买: 金币足够则扣除并返回购买个数, 否则返回0
public class Shop {
	
	public static int Buy(int count, int price) {
		int cost = count*price;
		if(PlayerRManager.player.coins >= cost) {
			PlayerRManager.player.setCoins(PlayerRManager.player.coins-cost);
			ShowMessage.msg.showMsg(GameStringR.buySuccess.Replace("$", ""+cost));
			return count;
		}
		ShowMessage.msg.showMsg(GameStringR.noCoins);
		return 0;
	}
}
