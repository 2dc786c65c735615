/*
 * Checks what the weapon, prop, mode and player managers load at Game.Begin and what survives a
 * Game.Restart. Each test changes values through the managers' setters, restarts, then reads them
 * back from the managers GameR holds afterwards, which is why the locals are fetched again after
 * Restart. Setters called with false as their second argument are still expected to keep their
 * change across the restart.
 */
using Xunit;

// What the managers and the player load, and what they save and read back when the game starts again.
public class SaveTests
{
	[Fact]
	public void WeaponsLoadFromTheXmlAndKeepTheirChanges()
	{
		Game.Begin();
		WeaponManagerR wm = GameR.weaponManager;
		// 25 weapons are loaded; weapons 3 and 6, the default main and sub guns, are active while
		// the awp is not.
		Assert.Equal(25, wm.GetWeaponsCount());
		Assert.Equal("m24", wm.GetWeapon((int)GUNS.m24).spriteName);
		Assert.True(wm.GetWeapon(3).active);
		Assert.True(wm.GetWeapon(6).active);
		Assert.False(wm.GetWeapon((int)GUNS.awp).active);
		Assert.True(wm.isJuji((int)GUNS.awp));
		Assert.True(wm.GetWeapon((int)GUNS.awp).shootingInterval > 0);

		WeaponR awp = wm.GetWeapon((int)GUNS.awp);
		awp.setActive(true, false);
		awp.setLV(3, false);
		awp.setClips(7, false);
		// Equipping the awp makes it the main gun and leaves sub gun 6 selected.
		wm.EquipeGun((int)GUNS.awp);

		Game.Restart();
		awp = GameR.weaponManager.GetWeapon((int)GUNS.awp);
		Assert.True(awp.active);
		Assert.Equal(3, awp.getLV());
		Assert.Equal(7, awp.getClips());
		Assert.Equal((int)GUNS.awp, PlayerRManager.player.curSelectedMainGun);
		Assert.Equal(6, PlayerRManager.player.curSelectedSubGun);
	}

	[Fact]
	public void PropsLoadFromTheXmlAndKeepCountsAndSelection()
	{
		Game.Begin();
		PropManagerR pm = GameR.propManager;
		Assert.Equal(3, pm.getGloves().Count);
		Assert.Equal(3, pm.getArmors().Count);
		Assert.Equal(3, pm.getGrenades().Count);
		Assert.Equal(PropsClassify.Medical, pm.getMedical().getPc());
		Assert.Equal(PropsClassify.Decoy, pm.getDecoy().getPc());

		pm.getGrenade(2).setCount(4, false);
		pm.getArmor(1).setCount(2, false);
		pm.setCurSelectedGrenade(2);
		pm.setCurSelectedArmor(1);
		pm.setCurSelectedGlove(2);

		Game.Restart();
		pm = GameR.propManager;
		// Counts are read through the selection, so they check both the saved count and the saved
		// choice.
		Assert.Equal(4, pm.getCurSelectedGrenadesCount());
		Assert.Equal(2, pm.getCurSelectedArmorCount());
		Assert.Same(pm.getGlove(2), pm.getCurSelectedGloves());
		// Glove 2 stays selected although its count is 0.
		Assert.Equal(0, pm.getCurSelectedGlovesCount());
	}

	[Fact]
	public void ZombieLevelsUnlockMapsEveryTenLevelsAndKeepStars()
	{
		Game.Begin();
		MapManagerR maps = GameR.mapManager;
		Assert.Equal(1, GameR.modeManager.zombieModeLevel);
		Assert.True(maps.GetMapByIndex(0).active);
		Assert.False(maps.GetMapByIndex(1).active);

		// One map opens per ten levels: 9 leaves map 1 shut, 20 opens maps 1 and 2 (20 / 10 = 2)
		// but not 3, and 40 opens map 4.
		GameR.modeManager.SetZombieModeLevel(9);
		Assert.False(maps.GetMapByIndex(1).active);
		GameR.modeManager.SetZombieModeLevel(20);
		Assert.True(maps.GetMapByIndex(1).active);
		Assert.True(maps.GetMapByIndex(2).active);
		Assert.False(maps.GetMapByIndex(3).active);
		GameR.modeManager.setStars(12, 3);

		Game.Restart();
		Assert.Equal(20, GameR.modeManager.zombieModeLevel);
		// The selected level follows the restored zombie level.
		Assert.Equal(20, BFAndZombieModeManager.curSelectLevel);
		Assert.True(GameR.mapManager.GetMapByIndex(2).active);
		Assert.False(GameR.mapManager.GetMapByIndex(3).active);
		Assert.Equal(3, GameR.modeManager.getStars(12));
		// A level with no stars set reads 0.
		Assert.Equal(0, GameR.modeManager.getStars(13));

		GameR.modeManager.SetZombieModeLevel(40);
		Assert.True(GameR.mapManager.GetMapByIndex(4).active);
	}

	[Fact]
	public void ThePlayerKeepsCoinsGunsAndGifts()
	{
		Game.Begin();
		PlayerR p = PlayerRManager.player;
		Assert.Equal(200, p.coins);
		Assert.Equal(3, p.curSelectedGun);
		Assert.False(p.bGift2);
		// The player starts with an eight-character name; after restart it equals the one saved,
		// so it is not made anew.
		Assert.Equal(8, p.name.Length);

		p.setCoins(1234);
		p.setCurSelectedSubGun((int)GUNS.m4hero);
		p.setCurSelectedGun((int)GUNS.m4hero);
		p.setGift2(true);
		string name = p.name;

		Game.Restart();
		p = PlayerRManager.player;
		Assert.Equal(1234, p.coins);
		Assert.Equal((int)GUNS.m4hero, p.curSelectedGun);
		Assert.Equal((int)GUNS.m4hero, p.curSelectedSubGun);
		Assert.True(p.bGift2);
		Assert.False(p.bGift1);
		Assert.Equal(name, p.name);
		// One Begin and one Restart count as two starts.
		Assert.Equal(2, p.startCount);
	}

	[Fact]
	public void TheGuideCountSwitchesToZombieModeAndStopsSavingAtEight()
	{
		Game.Begin();
		GameR.modeManager.setCurMode(GameMode.CompetitiveMode);
		// The first guide count switches Competitive mode to Zombie mode.
		GameR.gameManager.AddYDCount();
		Assert.Equal(GameMode.ZombieMode, GameR.modeManager.curMode);
		for (int i = 0; i < 9; i++) GameR.gameManager.AddYDCount();
		Assert.Equal(10, GameR.gameManager.ydcount);

		Game.Restart();
		// Ten calls leave 10 in memory but 7 after restart: the counts from the eighth on are not
		// saved.
		Assert.Equal(7, GameR.gameManager.ydcount);
		Assert.Equal(GameMode.ZombieMode, GameR.modeManager.curMode);
	}
}
