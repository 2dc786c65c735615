/*
 * Checks that coin packs and gift bundles are requested when their buttons are clicked, granted
 * only when the test calls GameR.purchase.PayItem, and then shown on the bars and in messages.
 * Open resets the game with a coin count and leaves the menu in GameState.WEAPON. Tap builds a
 * named button wired to a screen's handler and clicks it. A request shows up as
 * AndroidJavaObject's last call, "openPay " followed by the item.
 */
using UnityEngine;
using Xunit;

// The coins shop (Gold) and the gifts behind the store, whose Java side the tests play (PayItem after a payment);
// Shop.Buy, ShowMessage, BtnClick.
public class StoreTests
{
	static int Coins { get { return PlayerRManager.player.coins; } }
	static string Msg { get { return ShowMessage.msg.msgLabel.text; } }

	/// <summary>
	/// Coins are set between Game.Begin and Menu.Load, and the state ends as WEAPON, which every
	/// close below is checked to restore.
	/// </summary>
	static void Open(int coins = 0)
	{
		Game.Begin();
		PlayerRManager.player.setCoins(coins);
		Menu.Load();
		GameR.SetGameState(GameState.WEAPON);
	}

	/// <summary>
	/// One handler serves several buttons and tells them apart by their name or, for the pack
	/// buttons, by their parent.
	/// </summary>
	static void Tap(string name, MonoBehaviour screen, string handler, Transform parent = null)
	{
		Scene.Click(Scene.Button(name, screen, handler, parent));
	}

	/// <summary>
	/// Pack i's button is found under the child named Bottom plus i, so i = 3 clicks the BuyButton
	/// under Bottom3.
	/// </summary>
	static void BuyPack(Gold gold, int i)
	{
		Tap("BuyButton", gold, "GoldResponse", Scene.Child<Transform>(gold.goldObj, "Bottom" + i));
	}

	[Fact]
	public void EachCoinsPackIsGrantedOnlyWhenPaidAndTheCommonBarShowsIt()
	{
		Open();
		Gold gold = Gold.goldScript;
		Tap("CoinsBtn", CommonUI.commonUIScript, "CommonBtnResponse");
		// These are the coins granted by packs 0 to 4 in order. The running total is checked after
		// each, so after pack 1 the player has 500 + 825 = 1325.
		int[] packs = { 500, 825, 1500, 3250, 5250 };
		int total = 0;
		for (int i = 0; i < 5; i++)
		{
			BuyPack(gold, i);
			// The index is cast to the item, so pack order follows the item order; clicking only
			// sends the request.
			Assert.Equal("openPay " + (PAYITEM)i, AndroidJavaObject.lastCall);
			Assert.Equal(total, Coins);
			GameR.purchase.PayItem("" + (PAYITEM)i);
			total += packs[i];
			Assert.Equal(total, Coins);
			Assert.Equal("" + total, CommonUI.commonUIScript.coins.text);
			// The template has its $ replaced by the pack's own amount, not by the total.
			Assert.Equal(GameStringR.getCoins.Replace("$", "" + packs[i]), Msg);
		}
		Tap("Close", gold, "GoldResponse");
		Assert.False(gold.goldObj.gameObject.activeSelf);
		Assert.False(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);
	}

	[Fact]
	public void InBattleAPaidPackUpdatesThePlayBar()
	{
		Game.Begin();
		PlayerRManager.player.setCoins(0);
		// Only the play bar and the shop screens are built on the map, so coins are checked on the
		// play bar and closing returns to GAMEPLAY.
		Scene.Load("map1", () => { Scene.Screen<PlayUI>(); Scene.Screen<Gold>(); });
		Gold gold = Gold.goldScript;
		gold.ShowGold(true);
		BuyPack(gold, 4);
		GameR.purchase.PayItem("" + PAYITEM.coins5q);
		Assert.Equal("5250", PlayUI.playUIScript.coinsCount.text);
		Tap("Close", gold, "GoldResponse");
		Assert.False(gold.goldObj.gameObject.activeSelf);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
	}

	// Each gift: its store item, the guns it unlocks, the main and sub gun it equips, its coins and props' level.
	static PAYITEM[] items = { PAYITEM.biggift, PAYITEM.supergift, PAYITEM.smallgift };
	static GUNS[][] guns = {
		new[] { GUNS.akhero, GUNS.sfgun, GUNS.bltgold, GUNS.dsr50 },
		new[] { GUNS.wa2000, GUNS.awpaj, GUNS.m4hero, GUNS.m249 },
		new[] { GUNS.ak } };
	static GUNS[][] equipped = { new[] { GUNS.awmglod, GUNS.sfgun }, new[] { GUNS.awpaj, GUNS.m249 }, new[] { GUNS.m24, GUNS.ak } };
	static int[] bonus = { 1000, 1000, 150 };
	static int[] level = { 2, 2, 0 };
	static string[] msgs = { GameStringR.getGift3Success, GameStringR.getGift2Success, GameStringR.getGift1Success };

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void AGiftIsGrantedOnlyWhenPaidAndIsNotShownOnceOwned(int g)
	{
		Open();
		MonoBehaviour[] screens = { GiftUI.giftUIScript, Gift2UI.giftUIScript, NewPGiftUI.newpGiftUIScript };
		GameObject[] roots = { GiftUI.giftUIScript.giftUI, Gift2UI.giftUIScript.giftUI, NewPGiftUI.newpGiftUIScript.newpGiftUI };
		GameObject[] marks = { GiftUI.giftUIScript.liBaoObj[0], Gift2UI.giftUIScript.liBaoObj[0], NewPGiftUI.newpGiftUIScript.libaoObj };
		string handler = g == 2 ? "NewPGiftBtnResponse" : "GiftBtnResponse";
		// Gift 1 is shown directly; the other two open through their buttons on the common bar.
		System.Action open = () =>
		{
			if (g == 1) Gift2UI.giftUIScript.ShowGiftUI(true);
			else Tap(g == 0 ? "LiBao" : "NewPLiBao", CommonUI.commonUIScript, "CommonBtnResponse");
		};
		open();
		// Closing unpaid first shows the screen can be left without a grant, and gives the counts
		// their baseline.
		Tap("Close", screens[g], handler);
		Assert.False(roots[g].activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);
		PropManagerR props = GameR.propManager;
		// Grenades and gloves are counted at the gift's level, so the small gift counts level 0.
		System.Func<int[]> counts = () => new[] { props.getGrenade(level[g]).count, props.getGlove(level[g]).count, props.getMedical().count, props.getDecoy().count };
		int[] before = counts();
		open();
		// Get only requests payment: the screen stays open, and coins and props are unchanged.
		Tap("Get", screens[g], handler);
		Assert.Equal("openPay " + items[g], AndroidJavaObject.lastCall);
		Assert.True(roots[g].activeSelf);
		Assert.Equal(0, Coins);
		Assert.Equal(before, counts());

		GameR.purchase.PayItem("" + items[g]);
		foreach (GUNS gun in guns[g]) Assert.True(GameR.weaponManager.GetWeapon((int)gun).active);
		Assert.Equal(equipped[g], new[] { (GUNS)PlayerRManager.player.curSelectedMainGun, (GUNS)PlayerRManager.player.curSelectedSubGun });
		Assert.Equal(bonus[g], Coins);
		Assert.Equal("" + bonus[g], CommonUI.commonUIScript.coins.text);
		Assert.Equal(System.Array.ConvertAll(before, c => c + 5), counts());
		Assert.Equal(new[] { level[g], level[g] }, new[] { props.curSelectedGrenade, props.curSelectedGlove });
		Assert.Equal(msgs[g], Msg);
		Assert.False(roots[g].activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);
		Scene.Frames(Scene.Step);
		Assert.False(marks[g].activeSelf);
		open();
		Assert.False(roots[g].activeSelf);
	}

	// Owning one of its guns otherwise is enough for a gift not to be offered.
	[Fact]
	public void AGiftIsNotOfferedOnceOneOfItsGunsIsOwned()
	{
		Open();
		GameR.weaponManager.GetWeapon((int)GUNS.dsr50).setActive(true, false);
		Tap("LiBao", CommonUI.commonUIScript, "CommonBtnResponse");
		Scene.Frames(Scene.Step);
		Assert.False(GiftUI.giftUIScript.giftUI.activeSelf || GiftUI.giftUIScript.liBaoObj[0].activeSelf);
	}

	// Shop.Buy names the cost; a newer message gets its own full time, then hides; the click sound plays unless the
	// handler cleared it (Gold's Close, which plays the back sound), and the next click has it again.
	[Fact]
	public void TheBuyMessageTheMessagesTimeAndTheClickSound()
	{
		Open(20000);
		GameR.bSound = true;
		GameObject buy = Scene.Button("buy1", ShopUI.shopUIScript, "ShopBtnResponse");
		// The first source plays the click sound and the second the back sound.
		AudioSource[] audio = GameR.gameSoundRes.GetComponentsInChildren<AudioSource>();
		Scene.Click(buy);
		// The first purchase costs 20000, the whole balance, so the second click finds no coins.
		Assert.Equal(GameStringR.buySuccess.Replace("$", "20000"), Msg);
		Assert.True(audio[0].isPlaying && audio[0].clip == GameR.gameSoundRes.button);
		Scene.Frames(1.5f);
		Scene.Click(buy);
		Assert.Equal(GameStringR.noCoins, Msg);
		// The second message came 1.5 s after the first; it is still shown 1 s later and hidden
		// 2.1 s later.
		Scene.Frames(1);
		Assert.True(ShowMessage.msg.msgObj.activeSelf);
		Scene.Frames(1.1f);
		Assert.False(ShowMessage.msg.msgObj.activeSelf);

		Gold.goldScript.ShowGold(true);
		Tap("Close", Gold.goldScript, "GoldResponse");
		Assert.False(audio[0].isPlaying);
		Assert.True(audio[1].isPlaying && audio[1].clip == GameR.gameSoundRes.back);
		Scene.Click(buy);
		Assert.True(audio[0].isPlaying);
	}
}
