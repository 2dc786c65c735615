/*
 * Loads zombie-mode battles and checks their setup and progress. The first two tests set the
 * inventory and defence, then compare the prefabs, the player's place, gun, blood and crosshair,
 * and the play bar. Waves kills each wave through the game's own damage path and records one
 * letter per wave until the game is won. The last test checks the level formulas directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The zombie-mode battle: its start and its waves.
public class BattleTests
{
	[Fact]
	public void TheGameStartsWithThePrefabsTheMapThePlayerOnAMovePointHisGunBloodAndAimAndThePlayBar()
	{
		Game.Begin();
		GameR.propManager.getCurSelectedArmor().setCount(1, false); // power 20
		GameR.propManager.getCurSelectedGloves().setCount(1, false); // power 25
		PlayerRManager.player.deflevel = 3;
		Battle.Load(2); // 3 gangsters on map 2
		GameResR res = GamePlayR.gameRes;
		Assert.Same(res.weapons[27], GameR.weaponManager.GetWeapon(27).getPref());
		Assert.Same(res.maps[4], GameR.mapManager.GetMapByIndex(4).getPref());
		Assert.Same(res.decoy, GameR.propManager.getDecoy().getPref());
		Assert.Equal("Map2 (Clone)", GameObject.FindGameObjectsWithTag("MAP").Single().name);

		Transform p = GameObject.FindGameObjectWithTag("PlayerObj").transform;
		Assert.Equal("PlayerMovePos1", PlayerRManager.playerMovePoints[0].name);
		Assert.Contains(PlayerRManager.playerMovePoints.Skip(1), t => t.position == p.position);
		PlayerR player = PlayerRManager.player;
		Assert.Equal(player.curSelectedMainGun, player.curSelectedGun);
		Transform gun = GameObject.FindGameObjectsWithTag("Player").Single().transform;
		Assert.Equal("Weapon" + player.curSelectedGun + " (Clone)", gun.name);
		Assert.Same(p, gun.parent);
		// 100 base + armor 20 + getPlayerDefense(3, 2) = 2*10 + 1*5 = 25, giving 145.
		Assert.Equal(100 + 20 + 2 * 10 + 5, player.blood); // the defense above the level counts half
		Assert.Equal(player.blood, player.fullBlood);
		// Equal to the gloves' power noted above.
		Assert.Equal(25, ArmR.lSize);

		Assert.Equal(1, BFAndZombieModeManager.curWave);
		// getEnemyCountGangster(2) is 3 + 2/3 = 3 in all, and the first wave is allowed 2 or 3 of
		// them.
		Assert.InRange(Battle.Wave<Gangster>().Length, 2, 3);
		Assert.Equal("1", QDT.qdt.roundCount.text);
		Assert.True(PlayUI.playUIScript.playUI.activeSelf);
		Assert.Equal("0/3", PlayUI.playUIScript.killCount.text);
		Assert.Equal("2", PlayUI.playUIScript.curLevel.text);
		Assert.Equal("" + (int)player.blood, PlayUI.playUIScript.bloodLabel.text);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
	}

	[Fact]
	public void OutsideZombieModeTheSubGunIsDrawnAndBareBloodAndAimAreTheDefaults()
	{
		Game.Begin();
		GameR.modeManager.setCurMode(GameMode.SniperMode);
		PlayerRManager.player.deflevel = 3;
		Battle.Load(1); // zombies only: the player stands below
		PlayerR player = PlayerRManager.player;
		Assert.Equal(player.curSelectedSubGun, player.curSelectedGun);
		Assert.Equal("Weapon" + player.curSelectedSubGun + " (Clone)", GameObject.FindGameObjectWithTag("Player").name);
		Assert.Equal(100, player.blood);
		Assert.Equal(20, ArmR.lSize);
		Assert.Equal("PlayerZombieDown", PlayerRManager.playerMovePoints[0].name);
		Assert.Equal("Map1 (Clone)", GameObject.FindGameObjectWithTag("MAP").name);
	}

	// Plays `level`, killing each wave as it comes through the game's own kill path; the kinds of its waves in order.
	static string Waves(int level)
	{
		Game.Begin();
		Battle.Load(level);
		string waves = "";
		// guard caps the loop at 50 waves, so a level that never ends fails instead of hanging.
		for (int guard = 0; !GameR.gameManager.bGameOver && guard < 50; guard++)
		{
			RoleImp[] wave = Battle.Wave<RoleImp>();
			// One letter per kind after Distinct, so a wave that mixes kinds gives two letters and
			// fails the next check.
			string kind = string.Concat(wave.Select(r => r is Gangster ? "G" : ((Zombie)r).zmb == ZMB.Boss ? "B" : "Z").Distinct());
			Assert.Equal(1, kind.Length);
			Assert.Equal(waves.Length + 1, BFAndZombieModeManager.curWave);
			Assert.Equal(kind == "B", QDT.qdt.warning.gameObject.activeSelf);
			if (kind != "B") Assert.Equal("" + BFAndZombieModeManager.curWave, QDT.qdt.roundCount.text);
			waves += kind;
			foreach (RoleImp r in wave) Battle.Kill(r);
			// 2.9 s after the last kill the next wave must not exist yet; 0.2 s more passes the
			// three-second gap.
			Scene.Frames(2.9f);
			Assert.Empty(Battle.Wave<RoleImp>());
			Assert.False(GameR.gameManager.bGameOver);
			Scene.Frames(0.2f);
		}
		Assert.True(GameR.gameManager.bWin);
		Assert.True(QDT.qdt.resultWin.activeSelf);
		return waves;
	}

	[Fact]
	public void GangsterZombieAndBossWavesComeThreeSecondsApartAsTheLevelNeedsThenTheGameIsWon()
	{
		// Level 4 has 4 gangsters (3 + 4/3) and 10 zombies (6 + 4), so gangster waves come first.
		Assert.Matches("^G+Z+$", Waves(4));
		Assert.Equal(4, BFAndZombieModeManager.gkilledCount);
		Assert.Equal(10, BFAndZombieModeManager.zkilledCount);
		// Level 6 has no gangsters (6 % 6 is 0), 6 + 6 = 12 zombies, then one boss wave with 1 +
		// 6/12 = 1 boss.
		Assert.Matches("^Z+B$", Waves(6));
		Assert.Equal(12, BFAndZombieModeManager.zkilledCount);
		Assert.Equal(1, BFAndZombieModeManager.bkilledCount);
	}

	[Fact]
	public void LevelsAskForGangstersOnTheirSecondAndFourthStepsBossesOnTheSixthAndCapEveryCount()
	{
		int[] levels = { 1, 2, 4, 6, 12, 48, 100 };
		// At level 100, 3 + 33 = 36 is capped at 12; level 12 has 12 % 6 == 0, so no gangsters.
		Assert.Equal(new[] { 0, 3, 4, 0, 0, 0, 12 }, levels.Select(NumericalZombieModeManager.getEnemyCountGangster));
		Assert.Equal(new[] { 7, 0, 10, 12, 18, 40, 40 }, levels.Select(NumericalZombieModeManager.getEnemyCountUnBoss));
		// Level 48 gives 1 + min(48/12, 3) = 4; 100 is not a boss level.
		Assert.Equal(new[] { 0, 0, 0, 1, 2, 4, 0 }, levels.Select(NumericalZombieModeManager.getEnemyCountBoss));
		// Wave 9 at level 18 gives 2 + 4 + 1 = 7, which is capped at 5.
		Assert.Equal(new[] { 2, 4, 5 }, new[] { 1, 4, 9 }.Select(w => NumericalZombieModeManager.getZombieCount(w, ZMB.Zombie, w * 2)));
	}
}
