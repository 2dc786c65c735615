/*
 * Tests the gangsters of level 2's first wave and the numbers behind them. Wave starts the game,
 * loads level 2 and returns the wave's gangsters. Hit sends ApplyDamage up from the Head or Body
 * child with the head flag, as a shot on that part would. The first test reloads waves until the
 * random states it needs turn up. The second follows blood, kill counts, reward coins and the
 * death sound through single hits. The third checks NumericalCompetitiveModeManager's level
 * formulas.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The gangsters of a zombie-mode wave (level 2: two or three in the first, one fighting at a time).
public class GangsterTests
{
	static Gangster[] Wave()
	{
		Game.Begin();
		Battle.Load(2);
		return Battle.Wave<Gangster>();
	}

	static void Hit(Gangster g, bool head)
	{
		g.transform.FindChild(head ? "Head" : "Body").gameObject.SendMessageUpwards("ApplyDamage", head);
	}

	[Fact]
	public void GangstersIdleOrWalkUntilShotThenOneFightsShootingThePlayerOnItsHitChanceAndReloadingTheOthersHide()
	{
		Gangster[] w = Wave();
		// Up to 20 waves until one gangster walks, since each picks idle or walk at random.
		for (int i = 0; i < 20 && w.All(g => g.roleState != RoleState.RandomWalk); i++) w = Wave(); // each picks idle or walk
		Assert.Contains(w, g => g.roleState == RoleState.RandomWalk);
		Vector3[] at = w.Select(g => g.transform.position).ToArray();
		Scene.Frames(1);
		// After a second only the walkers have moved.
		for (int i = 0; i < w.Length; i++) Assert.Equal(w[i].roleState == RoleState.RandomWalk, at[i] != w[i].transform.position);
		Hit(w[0], false);
		// One frame after the shot, exactly one gangster fights and the rest hide.
		Host.Frame(Scene.Step);
		Assert.Single(w, g => g.gGameState == GGameState.Fight);
		Assert.All(w.Where(g => g.gGameState != GGameState.Fight), g => Assert.Equal(GGameState.Hide, g.gGameState));

		// a fresh wave, all shot dead at once but an idle one: facing the player, it fights him
		int tries = 0;
		// Up to 100 waves until one starts idle.
		do w = Wave(); while (w.All(g => g.roleState != RoleState.Idle) && ++tries < 100);
		Gangster f = w.First(g => g.roleState == RoleState.Idle);
		foreach (Gangster g in w.Where(g => g != f)) Battle.Kill(g);
		PlayerR player = PlayerRManager.player;
		float full = player.blood;
		f.hitPlayRandom = 0; // every shot misses
		Scene.Frames(2.5f);
		Assert.Equal(RoleState.Fighting, f.roleState);
		// Fewer than 30 in its clip shows it has been firing, though every shot missed.
		Assert.True(f.bulletsPerClip < 30);
		Assert.Equal(full, player.blood);
		f.hitPlayRandom = 1;
		// One bullet left: its next hit empties the clip and starts the reload.
		f.bulletsPerClip = 1;
		Scene.Frames(1.1f);
		Assert.True(player.blood < full);
		Assert.Equal(RoleState.Reload, f.roleState);
		Animator a = f.GetComponent<Animator>();
		Assert.Equal(6, a.GetInteger("iBLState")); // RELOAD
		a.Play("Base Layer.Reload");
		// The reload lasts as long as its animation: still reloading at 0.9 s, fighting with a
		// full clip by 1.1 s.
		Scene.Frames(0.9f);
		Assert.Equal(RoleState.Reload, f.roleState);
		Scene.Frames(0.2f);
		Assert.Equal(RoleState.Fighting, f.roleState);
		Assert.Equal(f.fullBulletsPerClip, f.bulletsPerClip);
	}

	[Fact]
	public void HitGangstersLoseBloodAHeadShotDoubleShowItAndDieWithTheirCountSoundAndCoins()
	{
		Gangster[] w = Wave();
		float hp = NumericalCompetitiveModeManager.getGangsterHp(2), atk = GameR.weaponManager.GetCurSelectWeapon().attackPower;
		// With hp between atk + 1 and 2 × atk, a body shot leaves it alive and a doubled head shot
		// kills.
		Assert.InRange(hp, atk + 1, 2 * atk); // one body shot leaves it alive, one head shot kills
		Hit(w[0], false);
		// The gangster's bar and QDT's enemy bar both show 1 − atk / hp.
		Assert.Equal(1 - atk / hp, w[0].bloodSlider.value, 3);
		Assert.Equal(1 - atk / hp, QDT.qdt.enemyBlood.value, 3);
		Assert.True(QDT.qdt.enemyBlood.gameObject.activeSelf);
		Assert.Equal(0, BFAndZombieModeManager.gkilledCount);

		Hit(w[1], true);
		Assert.Equal(RoleState.Die, w[1].roleState);
		Assert.Equal("GangstersDeath", w[1].tag);
		Assert.False(w[1].bloodSlider.gameObject.activeSelf);
		Assert.False(QDT.qdt.enemyBlood.gameObject.activeSelf);
		Assert.True(QDT.qdt.headShot.gameObject.activeSelf);
		Assert.Equal(1, BFAndZombieModeManager.gkilledCount);
		Assert.Equal(1, BFAndZombieModeManager.headshots);
		// The coins for a kill are 10 less the hits taken: w[1] died on its first hit, so 9, and
		// w[0] on its second, so 8.
		Assert.Equal(9, GameManagerR.rewardCoins); // 10 less its hits
		GameSoundResPlayR sounds = GamePlayR.gameSoundResPlay;
		Assert.Contains(sounds.GetComponentsInChildren<AudioSource>(), s => sounds.die.Contains(s.clip));
		Host.Frame(Scene.Step);
		// The dead gangster loses its NavMeshAgent one frame later.
		Assert.Null(w[1].GetComponent<NavMeshAgent>());

		Hit(w[0], false);
		Assert.Equal(RoleState.Die, w[0].roleState);
		Assert.Equal(2, BFAndZombieModeManager.gkilledCount);
		Assert.Equal(1, BFAndZombieModeManager.headshots);
		Assert.Equal(9 + 8, GameManagerR.rewardCoins);
		// A hit on a dead gangster changes no count and no reward.
		Hit(w[0], true); // the dead take no more hits
		Assert.Equal(2, BFAndZombieModeManager.gkilledCount);
		Assert.Equal(9 + 8, GameManagerR.rewardCoins);
	}

	[Fact]
	public void GangstersGrowWithTheLevelTheirBloodCappedAtLevelTwentyTheirHitChanceAtFiftyFivePercent()
	{
		Assert.Equal(93, NumericalCompetitiveModeManager.getGangsterHp(1), 3);
		Assert.Equal(126, NumericalCompetitiveModeManager.getGangsterHp(2), 3);
		// From level 20 on, blood no longer grows, so level 50 stays within a fifth of level 20's
		// 720.
		Assert.InRange(NumericalCompetitiveModeManager.getGangsterHp(50), 0.8f * 720, 1.2f * 720); // level 20's, give or take a fifth
		Assert.Equal(6.36f, NumericalCompetitiveModeManager.getGangsterAKAtk(2), 3);
		Assert.Equal(18.36f, NumericalCompetitiveModeManager.getGangsterHGAtk(2), 3); // a slower hand gun hits harder
		BFAndZombieModeManager.curSelectLevel = 5;
		// The hit chance is random: 200 draws at level 5 spread from about 0.15–0.2 up to no more
		// than 0.55.
		float[] chances = Enumerable.Range(0, 200).Select(i => NumericalCompetitiveModeManager.getHitRate(0)).ToArray();
		Assert.InRange(chances.Min(), 0.15f, 0.2f);
		Assert.InRange(chances.Max(), 0.5f, 0.55f);
	}
}
