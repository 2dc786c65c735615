/*
 * Drives the weapon page, the shop packs and the defense page through their click handlers, and
 * checks coins, counts and labels after each step. Weapons resets the game with a coin count,
 * loads the menu and gives the page's list template a button and a click behaviour, so items built
 * from it can be clicked. Buttons named UnLockGold, Upgrade, ClipSprite and Equip all go to
 * WeaponBtnResponse, which acts on the weapon last selected.
 */
using UnityEngine;
using Xunit;

// The tab bar's weapon, shop and defense pages (WeaponUI, ShopUI, UpgradeUI).
public class WeaponShopTests
{
	static PlayerR P { get { return PlayerRManager.player; } }

	// The menu with the player holding `coins`, the list's template a button of the page as in the scene, the
	// weapon page open.
	static WeaponUI Weapons(int coins)
	{
		Game.Begin();
		P.setCoins(coins);
		Menu.Load();
		WeaponUI page = WeaponUI.weaponUIScript;
		page.weapon.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(page, "WeaponBtnResponse"));
		page.weapon.gameObject.AddComponent<BtnClick>();
		AESWComm.aeswComm.ShowAESWComm(true);
		return page;
	}

	/// <summary>
	/// This returns null when the message is hidden, so a label left from an earlier message cannot
	/// pass.
	/// </summary>
	static string Message() { return ShowMessage.msg.msgObj.activeSelf ? ShowMessage.msg.msgLabel.text : null; }

	[Fact]
	public void TheWeaponPageListsATypeAndSelectsUnlocksUpgradesBuysClipsAndEquips()
	{
		WeaponUI page = Weapons(20000);
		// Before a type is chosen, the list holds 25 items.
		Assert.Equal(25, page.wpParent.childCount);
		Scene.Click("4Snipe", page, "WeaponBtnResponse");
		// The list is counted after one frame, once the old items are gone.
		Host.Frame(Scene.Step);
		int[] list = WeaponManagerR.wpSniperIndex;
		Assert.Equal(list.Length, page.wpParent.childCount);
		Assert.Equal(Color.green, page.wpTypeSprites[4].color);
		// Item Weapon2 shows the third sniper in the index list, list[2].
		Transform item = page.wpParent.FindChild("Weapon2");
		Assert.Equal(GameR.weaponManager.GetWeapon(list[2]).spriteName, item.FindChild("GunSprite").GetComponent<UISprite>().spriteName);

		Scene.Click(item.gameObject);
		WeaponR wp = GameR.weaponManager.GetWeapon(list[2]);
		// The selected item turns green and the others white.
		Assert.Equal(Color.green, item.GetComponent<UISprite>().color);
		Assert.Equal(Color.white, page.wpParent.FindChild("Weapon0").GetComponent<UISprite>().color);
		Assert.Equal(new[] { wp.name, "" + wp.attackPower, "" + wp.shootingInterval, "" + wp.RELOAD, "" + wp.bulletsPerClip, "" + wp.clips, "" + wp.price },
			new[] { page.wpName.text, page.damage.text, page.fRate.text, page.reload.text, page.clipCapacity.text, page.clipSize.text, page.unlockPrice.text });
		Assert.False(wp.active || page.equipBtn.activeSelf || page.equip.activeSelf);

		Scene.Click("UnLockGold", page, "WeaponBtnResponse");
		Assert.True(wp.active && page.equip.activeSelf);
		Assert.Equal(list[2], P.curSelectedMainGun);
		// The upgrade price is shown as the float product price * 0.2f, turned into text.
		Assert.Equal("" + wp.price * 0.2f, page.upgradePrice.text);
		int coins = 20000 - wp.price;
		Assert.Equal(coins, P.coins);

		for (int lv = 1; lv <= 5; lv++)
		{
			Scene.Click("Upgrade", page, "WeaponBtnResponse");
			Assert.Equal(lv, wp.LV);
			Assert.True(page.lvs[lv - 1].activeSelf);
		}
		// Each of the five levels costs price / 5 in integer division, so a price of 3000 costs
		// 600 a level and 3000 in all.
		Assert.Equal(coins -= 5 * (wp.price / 5), P.coins);
		Assert.True(page.maxedLv.gameObject.activeSelf);
		// At level 5 a further click only gives the maxed message and charges nothing.
		Scene.Click("Upgrade", page, "WeaponBtnResponse");
		Assert.Equal(5, wp.LV);
		Assert.Equal(GameStringR.maxedLevel, Message());
		Assert.Equal(coins, P.coins);

		int clips = wp.clips;
		// One clip purchase adds 5 clips for 5 times the clip price.
		Scene.Click("ClipSprite", page, "WeaponBtnResponse");
		Assert.Equal(clips + 5, wp.clips);
		Assert.Equal("" + wp.clips, page.clipSize.text);
		Assert.Equal(coins - 5 * wp.clipPrice, P.coins);

		Scene.Click("7SubGun", page, "WeaponBtnResponse");
		// The second sub gun is unlocked directly, without coins, so it can be equipped.
		GameR.weaponManager.GetWeapon(WeaponManagerR.subGunIndex[1]).setActive(true, false);
		Scene.Click(page.wpParent.FindChild("Weapon1").gameObject);
		Assert.True(page.equipBtn.activeSelf);
		Scene.Click("Equip", page, "WeaponBtnResponse");
		Assert.Equal(WeaponManagerR.subGunIndex[1], P.curSelectedSubGun);
		Assert.Equal(list[2], P.curSelectedMainGun);
		Assert.True(page.equip.activeSelf && !page.equipBtn.activeSelf);
	}

	// Short of coins nothing unlocks; a locked gun takes no clips.
	[Fact]
	public void ALockedGunNeedsItsCoinsAndTakesNoClips()
	{
		WeaponUI page = Weapons(100);
		WeaponR wp = GameR.weaponManager.GetWeapon(0);
		Scene.Click("UnLockGold", page, "WeaponBtnResponse");
		Assert.False(wp.active);
		Assert.Equal(GameStringR.noCoins, Message());
		int clips = wp.clips;
		Scene.Click("ClipSprite", page, "WeaponBtnResponse");
		Assert.Equal(GameStringR.cantBuyBullet, Message());
		Assert.Equal(clips, wp.clips);
		Assert.Equal(100, P.coins);
	}

	// Each pack: its price, the level of grenade, gloves and armour it adds and selects, how many of each; a second
	// one without the coins changes nothing.
	[Theory]
	[InlineData(1, 20000, 2, 10, 5)]
	[InlineData(2, 15000, 1, 10, 5)]
	[InlineData(3, 10000, 0, 10, 5)]
	[InlineData(4, 5000, 0, 5, 2)]
	public void AShopPackAddsAndSelectsItsProps(int pack, int price, int level, int many, int few)
	{
		// A balance of price + 5 leaves exactly 5 coins after one pack, so the second click must
		// fail and leave them.
		Weapons(price + 5);
		PropManagerR pm = GameR.propManager;
		PropR[] props = { pm.getGrenade(level), pm.getGlove(level), pm.getArmor(level), pm.getDecoy(), pm.getMedical() };
		// The amounts line up with props: pack 4 adds 5 grenades, 2 gloves, 2 armours, 2 decoys
		// and 5 medical kits.
		int[] added = { many, few, few, few, many };
		for (int time = 0; time < 2; time++)
		{
			int[] before = System.Array.ConvertAll(props, p => p.count);
			Scene.Click("buy" + pack, ShopUI.shopUIScript, "ShopBtnResponse");
			for (int i = 0; i < props.Length; i++) Assert.Equal(before[i] + (time == 0 ? added[i] : 0), props[i].count);
			Assert.Equal(5, P.coins);
		}
		Assert.Equal(GameStringR.noCoins, Message());
		Assert.Equal(new[] { level, level, level }, new[] { pm.curSelectedGrenade, pm.curSelectedGlove, pm.curSelectedArmor });
	}

	// Held as on the upgrade tip: the bar rises, a full bar raises the defense; OK keeps the part paid and goes back
	// to the attribute tab.
	[Fact]
	public void TheDefensePageUpgradesWhileHeldAndOKReturnsToTheAttributeTab()
	{
		WeaponUI weapons = Weapons(1000);
		UpgradeUI page = UpgradeUI.upgradeUIScript;
		GameObject hold = new GameObject("UpgradeBtn");
		hold.AddComponent<UpgradeBtnClick>();
		page.ShowUpgrade(true);
		Assert.True(page.upgradeUI.activeSelf);
		Assert.Equal(GameState.UPGRADEDEFENSE, GameR.gameState);
		hold.SendMessage("OnPress", true);
		// The press lasts 53 frames. The first 50, at 10 coins each, fill level 1 for 500. The
		// next 3, at 14 coins each (a fiftieth of level 2's 700), fill 3/50 = 0.06 of the next
		// bar.
		for (int i = 0; i < 53; i++) Host.Frame(Scene.Step);
		hold.SendMessage("OnPress", false);
		Host.Frame(Scene.Step);
		Assert.Equal(1, P.deflevel);
		Assert.Equal("2", page.rightDefenseV.text);
		float part = page.defenseSlider.value;
		Assert.Equal(0.06f, part, 3);
		Assert.Equal(1000 - 50 * 10 - 3 * 14, P.coins);
		// The coins still needed are 700 less the part paid, truncated: 700 * 0.94 gives 658.
		Assert.Equal("" + (int)(700 * (1 - part)), page.needCoins.text);

		Scene.Click("OK", page, "QUpgradeDefenseBtnResponse");
		Assert.False(page.upgradeUI.activeSelf);
		// OK stores the bar's part on the player.
		Assert.Equal(part, P.deflevelUpgrade);
		Assert.True(AttributeUI.attributeUIScript.attributeObj.activeSelf && !weapons.weaponObj.activeSelf);
		Assert.Equal(GameState.Attribute, GameR.gameState);
	}
}
