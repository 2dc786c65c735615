using UnityEngine;
using Xunit;

// The upgrade tip before a battle (UpgradeTjUI, UpgradeBtnClick) and the loading screen (ProgressUI).
public class UpgradeTipTests
{
	// The menu with the tip's buttons, the player holding `coins`, the tip opened from the maps' StartGame (state MAP)
	// or else the level info's Start.
	static UpgradeTjUI Open(GameMode mode, GameState from, int coins)
	{
		Game.Begin();
		GameR.modeManager.curMode = mode;
		PlayerRManager.player.setCoins(coins);
		Menu.Load();
		UpgradeTjUI tip = UpgradeTjUI.upgradeTjUIScript;
		// The name label goes under tjObj and the hold button under upgradeObj, where the tests
		// look for them.
		tip.gunName.transform.parent = tip.tjObj.transform;
		new GameObject("UpgradeBtn").AddComponent<UpgradeBtnClick>().transform.parent = tip.upgradeObj.transform;
		Scene.Button("OK", tip, "UpgradeDefenseTjBtnResponse");
		Scene.Button("Unlock", tip, "UpgradeDefenseTjBtnResponse");
		GameR.SetGameState(from);
		if (from == GameState.MAP) Scene.Click(Scene.Button("StartGame", MapUI.mapScript, "StartGame"));
		else Scene.Click(Scene.Button("Start", LevelInfoUI.levelInfoUIScript, "LevelSelectedBtnResponse"));
		return tip;
	}

	static void Hold(UpgradeTjUI tip, int frames)
	{
		GameObject b = tip.upgradeObj.transform.FindChild("UpgradeBtn").gameObject;
		b.SendMessage("OnPress", true);
		for (int i = 0; i < frames; i++) Host.Frame(Scene.Step);
		b.SendMessage("OnPress", false);
	}

	static void Click(UpgradeTjUI tip, string button)
	{
		Scene.Click(tip.transform.FindChild(button).gameObject);
	}

	static int Shown(UpgradeTjUI tip)
	{
		// There is no end check; this relies on the tip showing some weapon's sprite.
		for (int i = 0; ; i++) if (GameR.weaponManager.GetWeapon(i).spriteName == tip.gunSprite.spriteName) return i;
	}

	static string Message()
	{
		return ShowMessage.msg.msgObj.activeSelf ? ShowMessage.msg.msgLabel.text : null;
	}

	[Fact]
	public void TheTipRaisesTheDefenseWhileHeldBuysTheWeaponAndCloses()
	{
		UpgradeTjUI tip = Open(GameMode.ZombieMode, GameState.WEAPON, 500); // the price shown
		Assert.Equal(GameState.UPGRADETJ, GameR.gameState);
		Assert.True(tip.upgradeTjUI.activeSelf && tip.upgradeObj.activeSelf && tip.tjObj.activeSelf);
		Assert.Equal("0", tip.leftDefenseV.text);
		Assert.Equal("1", tip.rightDefenseV.text);
		Assert.Equal("500", tip.needCoins.text);
		int gun = Shown(tip);
		WeaponR wp = GameR.weaponManager.GetWeapon(gun);
		Assert.False(wp.active);
		Assert.Equal(wp.name, tip.gunName.text);
		Assert.Equal(wp.price + GameStringR.coins, tip.price.text);

		// Each held frame pays 2% of the level's cost, 10 of level 1's 500: 30 frames fill 0.6 of
		// the bar and 20 more complete it.
		Hold(tip, 30);
		Assert.Equal(0, PlayerRManager.player.deflevel);
		Assert.Equal(0.6f, tip.defenseSlider.value, 3);
		Hold(tip, 20);
		Assert.Equal(1, PlayerRManager.player.deflevel);
		Assert.Equal(0, tip.defenseSlider.value);
		Assert.Equal("700", tip.needCoins.text); // level 2's full cost
		Assert.Equal(0, PlayerRManager.player.coins);
		Assert.Equal(GameStringR.upgradeSuccess.Replace("$", "1"), Message());

		// The price plus 5, so the 5 left shows the unlock charged exactly the price.
		PlayerRManager.player.setCoins(wp.price + 5);
		Click(tip, "Unlock");
		Assert.True(wp.active);
		Assert.Equal(gun, PlayerRManager.player.curSelectedGun);
		Assert.Equal(5, PlayerRManager.player.coins);
		Assert.Equal(GameStringR.unlockSuccessGunAndEquiped.Replace("$", wp.name), Message());

		Click(tip, "OK");
		Assert.False(tip.upgradeTjUI.activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);
	}

	// Coins run out: the bar stops with the message; OK keeps the part paid, which the next opening shows.
	[Fact]
	public void WithoutCoinsTheBarStopsAndOKKeepsItsProgress()
	{
		UpgradeTjUI tip = Open(GameMode.ZombieMode, GameState.WEAPON, 45);
		Hold(tip, 10);
		Assert.Equal(GameStringR.noCoins, Message());
		// 45 coins pay four 10-coin steps, 0.08 of the bar, and the 5 left cannot pay the next.
		Assert.Equal(5, PlayerRManager.player.coins);
		Assert.Equal(0, PlayerRManager.player.deflevel);
		Assert.Equal(0.08f, tip.defenseSlider.value, 3);
		Click(tip, "OK");
		// The part paid is saved on OK and survives the restart.
		Game.Restart();
		Assert.Equal(0.08f, PlayerRManager.player.deflevelUpgrade, 3);
		// Zeroing the slider shows that opening the tip reads the saved part back.
		tip.defenseSlider.value = 0;
		tip.ShowUpgradeTj(true);
		Assert.Equal(0.08f, tip.defenseSlider.value, 3);
		Assert.Equal(new[] { "460", "升级到1级还需要460金币" }, new[] { tip.needCoins.text, tip.nd.text }); // 500 * 0.92
	}

	// What the tip offers: the weapon while one is locked (Unlock needs its coins; buying the last one closes the
	// tip), the upgrade in zombie mode below the reached level only; nothing to offer closes it at once.
	[Fact]
	public void TheTipOffersOnlyWhatIsLeft()
	{
		UpgradeTjUI tip = Open(GameMode.ZombieMode, GameState.WEAPON, 10);
		WeaponR wp = GameR.weaponManager.GetWeapon(Shown(tip));
		Click(tip, "Unlock");
		Assert.False(wp.active);
		Assert.Equal(GameStringR.noCoins, Message());
		Assert.Equal(10, PlayerRManager.player.coins);
		Click(tip, "OK");

		// All recommended weapons except 24 are unlocked, so 24 is the only weapon left to offer.
		foreach (int i in WeaponRecommend.WR1) GameR.weaponManager.GetWeapon(i).setActive(true, false);
		foreach (int i in WeaponRecommend.WR2) if (i != 24) GameR.weaponManager.GetWeapon(i).setActive(true, false);
		PlayerRManager.player.setCoins(GameR.weaponManager.GetWeapon(24).price);
		tip.ShowUpgradeTj(true);
		Assert.Equal(24, Shown(tip));
		Click(tip, "Unlock");
		Assert.True(GameR.weaponManager.GetWeapon(24).active);
		Assert.False(tip.upgradeTjUI.activeSelf || tip.tjObj.activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);

		tip.ShowUpgradeTj(true);
		Assert.True(tip.upgradeTjUI.activeSelf && tip.upgradeObj.activeSelf);
		Assert.False(tip.tjObj.activeSelf);
		Click(tip, "OK");
		// At the mode's reached level no upgrade is left, and with no weapon left either the tip
		// closes at once.
		PlayerRManager.player.setDefLevel(GameR.modeManager.zombieModeLevel);
		tip.ShowUpgradeTj(true);
		Assert.False(tip.upgradeTjUI.activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);

		// Outside zombie mode the upgrade part is never shown, but a locked weapon still is.
		tip = Open(GameMode.EliteMode, GameState.WEAPON, 10);
		Assert.False(tip.upgradeObj.activeSelf);
		Assert.True(tip.upgradeTjUI.activeSelf && tip.tjObj.activeSelf);
	}

	// OK from the level info (zombie mode) or from the maps loads the map through the loading screen, whose bar
	// follows the load; from the level info in another mode it only closes.
	[Theory]
	[InlineData(GameMode.ZombieMode, GameState.LEVELSELECT, "map3")]
	[InlineData(GameMode.EliteMode, GameState.MAP, "map3")]
	[InlineData(GameMode.EliteMode, GameState.LEVELSELECT, null)]
	public void OKLoadsTheMapThroughTheLoadingScreen(GameMode mode, GameState from, string map)
	{
		UpgradeTjUI tip = Open(mode, from, 10);
		BFAndZombieModeManager.curSelectLevel = 3;
		GameR.mapManager.curMapIndex = 3;
		bool built = false;
		// The map3 scene at index 3 records when it is built.
		Host.AddScene("map3", 3, () => built = true);
		ProgressUI progress = ProgressUI.progressUIScript;
		Click(tip, "OK");
		if (map == null)
		{
			Assert.False(tip.upgradeTjUI.activeSelf || progress.progressUI.activeSelf);
			Assert.Equal(from, GameR.gameState);
			return;
		}
		Assert.True(progress.progressUI.activeSelf);
		Assert.Equal(GameState.PROGRESS, GameR.gameState);
		// Two frames in, the bar reads 0.3 while the load goes on.
		Host.Frame(Scene.Step);
		Host.Frame(Scene.Step);
		Assert.Equal(0.3f, progress.slider.value, 3);
		Scene.Frames(0.5f);
		Assert.True(built);
		Assert.Equal(map, Application.loadedLevelName);
		Assert.Equal(3, Application.loadedLevel);
	}

	// Back from a battle: the loading screen of the map scene loads the menu.
	[Fact]
	public void TheLoadingScreenLoadsTheMenuFromAMap()
	{
		Game.Begin();
		Scene.Load("map1", () => Scene.Screen<ProgressUI>());
		bool built = false;
		Host.AddScene("UI", 0, () => built = true);
		// The bar is full after four frames, but the scene changes only after 0.5 s.
		ProgressUI.progressUIScript.ShowProgressUIloadUIScene();
		for (int i = 0; i < 4; i++) Host.Frame(Scene.Step);
		Assert.Equal(1, ProgressUI.progressUIScript.slider.value);
		Assert.Equal("map1", Application.loadedLevelName);
		Scene.Frames(0.5f);
		Assert.True(built);
		Assert.Equal("UI", Application.loadedLevelName);
		Assert.Equal(0, Application.loadedLevel);
	}
}
