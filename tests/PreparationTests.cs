/*
 * Tests the preparation screen's gun and prop pages. Open starts the game with the given coins and
 * loads the menu with Build, so Pre is built inside the same scene load. Build stores Pre and its
 * PreSliderChange in static fields that every helper reads, so each test calls Open first. Centre
 * stands in for dragging the gun list. Tap clicks either a PreResponse button by name or a named
 * child of one prop bar.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The preparation screen (Pre, PreSliderChange): gun lists, clips, equip, unlock, upgrade; the props pages.
public class PreparationTests
{
	static Pre pre;
	static PreSliderChange psc;

	static void Build()
	{
		pre = Menu.Pre();
		psc = pre.psc;
	}

	static void Open(int coins)
	{
		Game.Begin();
		PlayerRManager.player.setCoins(coins);
		Menu.Load(Build);
		// Time is stepped by 0.1 s after opening before the list is read.
		pre.ShowPre(true);
		Scene.Frames(0.1f);
	}

	static void Tap(string name, Transform bar = null)
	{
		Scene.Click(bar ? bar.FindChild(name).gameObject : Scene.Button(name, pre, "PreResponse"));
	}

	static string Label(Component c, string child)
	{
		return c.transform.FindChild(child).GetComponent<UILabel>().text;
	}

	// The player drags the list: the scroll view centres the n-th gun.
	static Transform Centre(int n)
	{
		// Guns are laid out as children named DonwPitch n. In the full list, n = 1 holds gun 0,
		// and n = 4 holds gun 3.
		Transform t = psc.gunItem.parent.FindChild("DonwPitch" + n);
		psc.centeerChildScr.CenterOn(t);
		Scene.Frames(Scene.Step);
		return t;
	}

	static WeaponR Gun(int i) { return GameR.weaponManager.GetWeapon(i); }
	static int Coins { get { return PlayerRManager.player.coins; } set { PlayerRManager.player.setCoins(value); } }
	static string Msg { get { return ShowMessage.msg.msgLabel.text; } }

	[Fact]
	public void TheGunListShowsTheTabsGunsAndTheCentredGunsFigures()
	{
		Open(0);
		Assert.Equal(GameState.PRE, GameR.gameState);
		// The 26 children include the template, as the sniper tab's 17 hold 16 guns.
		Assert.Equal(26, psc.gunItem.parent.childCount);
		Assert.Equal(Gun(0).name, Label(Centre(1), "LabelName"));
		Assert.Equal("an94", psc.gunSprite.spriteName);
		Assert.Equal(new[] { "22", "0.1" }, new[] { Label(psc.natureNum[0], "Value"), Label(psc.natureNum[1], "Value") });
		// Gun 0 is locked, so the buy button shows its price. Gun 3 is owned and shows the own
		// mark and an upgrade cost of (int)(price × 0.2); a price of 1000 gives 200.
		Assert.Equal("" + Gun(0).price, Label(psc.buyButton.transform, "Label"));

		Centre(4);
		Assert.Equal(Gun(3).spriteName, psc.gunSprite.spriteName);
		Assert.True(psc.own.activeSelf);
		Assert.False(psc.equipButton.activeSelf || psc.buyButton.activeSelf);
		Assert.Equal("" + (int)(Gun(3).price * 0.2f), Label(psc.updateButton.transform, "Label"));

		Tap("UpSpriteJuji");
		Scene.Frames(Scene.Step);
		Assert.Equal(17, psc.gunItem.parent.childCount); // 16 snipers, each once
		Assert.Equal(Gun(2).spriteName, psc.gunSprite.spriteName);
		Tap("UpSpritejiqiang");
		Scene.Frames(Scene.Step);
		Assert.Equal(10, psc.gunItem.parent.childCount);
		Centre(3);
		Assert.Equal(Gun(6).spriteName, psc.gunSprite.spriteName);
	}

	[Fact]
	public void ClipsCostCoinsAndALockedGunGetsTheMessage()
	{
		Open(1000);
		// The centred gun 0 is locked, so ClipPlus only shows cantBuyBullet. On owned gun 3, it
		// adds five clips for five clip prices.
		Tap("ClipPlus");
		Assert.Equal(GameStringR.cantBuyBullet, Msg);
		int clips = Gun(3).clips;
		Centre(4);
		Tap("ClipPlus");
		Assert.Equal(clips + 5, Gun(3).clips);
		Assert.Equal(1000 - 5 * Gun(3).clipPrice, Coins);
	}

	[Fact]
	public void BuyWpUnlocksAndEquipsWithCoinsAndEquipBottomEquipsAnother()
	{
		Open(0);
		// With 0 coins, BuyWp does nothing. With exactly the price, it unlocks gun 0, makes it the
		// sub gun, names it in the sub slot and hides the card's Unlock marker.
		Tap("BuyWp");
		Assert.False(Gun(0).active);
		Coins = Gun(0).price;
		Tap("BuyWp");
		Assert.True(Gun(0).active);
		Assert.Equal(0, Coins);
		Assert.Equal(0, PlayerRManager.player.curSelectedSubGun);
		Assert.Equal(Gun(0).name, pre.subName.text);
		Assert.False(Centre(1).FindChild("Unlock").gameObject.activeSelf);

		// Gun 6 is owned but not carried, so the equip button shows and EquipBottom makes it the
		// sub gun.
		Centre(7);
		Assert.True(psc.equipButton.activeSelf);
		Tap("EquipBottom");
		Assert.Equal(6, PlayerRManager.player.curSelectedSubGun);
		Assert.Equal(Gun(6).name, pre.subName.text);
		Assert.True(psc.own.activeSelf);
	}

	[Fact]
	public void UpdateBottomUpgradesUpToLevelFive()
	{
		Open(100000);
		Transform main = Centre(4);
		// Each of the five upgrades costs the same (int)(price × 0.2). At LV 5, the fifth star
		// shows on the screen and on the card, and the carried gun's slot reads LV.5. The upgrade
		// button is hidden, and five effects sit under upgradeEfParent. A sixth tap shows
		// maxedLevel.
		for (int i = 0; i < 5; i++) Tap("UpdateBottom");
		Assert.Equal(5, Gun(3).LV);
		Assert.Equal(100000 - 5 * (int)(Gun(3).price * 0.2f), Coins);
		Assert.True(psc.stars[4].activeSelf);
		Assert.True(main.FindChild("Star").FindChild("Star5").gameObject.activeSelf);
		Assert.True(pre.mainLv.text == "LV.5" && pre.mainStars[4].activeSelf); // the carried gun's slot
		Assert.False(psc.updateButton.activeSelf);
		Assert.Equal(5, psc.upgradeEfParent.childCount);
		Tap("UpdateBottom");
		Assert.Equal(5, Gun(3).LV);
		Assert.Equal(GameStringR.maxedLevel, Msg);
	}

	[Fact]
	public void ThePropsPagesShowEachKind()
	{
		Open(0);
		// The props tab shows the item page and hides the gun page. Grenade bars price five at a
		// time, so the label shows price × 5.
		Tap("UpSpritedaoju");
		Assert.True(pre.item.activeSelf && !pre.gun.activeSelf);
		PropR gre = GameR.propManager.getGrenade(1);
		Assert.Equal(gre.name, Label(pre.tweenGre[1], "Name"));
		Assert.Equal("" + gre.price * 5, Label(pre.tweenGre[1].transform.FindChild("BuyBottom"), "price"));
		Tap("Item1");
		Assert.Equal(ItemType.GRE, pre.myItemType);
		PropR[] props = { GameR.propManager.getArmor(0), GameR.propManager.getGlove(0), GameR.propManager.getMedical(), GameR.propManager.getDecoy() };
		UITweener[] bars = { pre.tweenCloth[0], pre.tweenGloves[0], pre.tweenMedical[0], pre.tweenDecoy[0] };
		for (int i = 0; i < 4; i++)
		{
			// Each tap is made 0.6 s after the last. Item i+1 gives (ItemType)(i + 1), with armor,
			// gloves, medical and decoy bars in that order.
			Scene.Frames(0.6f);
			Tap("Item" + (i + 1));
			Assert.Equal((ItemType)(i + 1), pre.myItemType);
			Assert.Equal(props[i].name, Label(bars[i], "Name"));
		}
	}

	[Fact]
	public void GouBottomSelectsAPropAndBuyBottomBuysItWithCoins()
	{
		Open(0);
		Tap("Item1");
		Transform bar = pre.tweenCloth[2].transform;
		PropR armor = GameR.propManager.getArmor(2);
		// With 0 coins, BuyBottom shows noCoins. With exactly the price, it buys one, shows QTY
		// plus 1 and shows the Plus marker on the armor slot.
		Tap("BuyBottom", bar);
		Assert.Equal(0, armor.count);
		Assert.Equal(GameStringR.noCoins, Msg);
		Coins = armor.price;
		Tap("BuyBottom", bar);
		Assert.Equal(1, armor.count);
		Assert.Equal(0, Coins);
		Assert.Equal(GameStringR.QTY + 1, Label(bar, "Count"));
		Assert.True(pre.props[1].FindChild("Plus").gameObject.activeSelf);
		// GouBottom selects armor 2, sets the slot sprite to "Armor3" and hides the Plus marker.
		Tap("GouBottom", bar);
		Assert.Equal(2, GameR.propManager.curSelectedArmor);
		Assert.Equal("Armor3", pre.props[1].FindChild("item").GetComponent<UISprite>().spriteName);
		Assert.False(pre.props[1].FindChild("Plus").gameObject.activeSelf);

		Scene.Frames(0.6f);
		Tap("Item0");
		PropR gre = GameR.propManager.getGrenade(1);
		// Grenades are bought five at a time, so coins for five give a count of 5.
		Coins = gre.price * 5;
		Tap("BuyBottom", pre.tweenGre[1].transform);
		Assert.Equal(5, gre.count);
	}
}
