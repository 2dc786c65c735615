/*
 * Plays zombie-mode battles loaded with Battle.Load and checks the wave's states, targets and
 * sounds, the crystal's blood, and the rewards. Zombies first head for the crystal and strike it.
 * A thrown decoy draws them off while it lasts. Hits on a zombie's body, sent as ApplyDamage, kill
 * it and count it. The helpers read the current wave, a zombie's clip name at an audio source
 * index, and whether the whole wave is in one state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Z = BFAndZombieModeManager;

// Zombies and bosses in the zombie-mode battle: the crystal, the decoy, their deaths.
public class ZombieTests
{
	static Zombie[] Zs { get { return Battle.Wave<Zombie>(); } }

	/// <summary>
	/// The tests read index 0 for the roar and death sounds, 1 for attacks and 2 for being hit.
	/// </summary>
	static string Clip(Zombie z, int source = 0) { return z.GetComponentsInChildren<AudioSource>()[source].clip.name; }

	/// <summary>
	/// On an empty wave this is true.
	/// </summary>
	static bool All(RoleState s) { return Zs.All(z => z.roleState == s); }

	[Fact]
	public void ZombiesWalkToTheCrystalAndHitItTillItBreaksThenTheGameIsLostOnce()
	{
		Game.Begin();
		PropR armor = GameR.propManager.getCurSelectedArmor();
		// With two armours, the end check can see that exactly one was used.
		armor.setCount(2, false);
		Battle.Load(1);
		foreach (Zombie z in Zs) z.SetHitPlayRandom(1); // every blow lands
		Assert.True(All(RoleState.FindingDestroyObj));
		Assert.All(Zs, z => Assert.StartsWith("zombieSound", Clip(z))); // they roar
		Scene.Frames(13);
		Transform crystal = Z.destroyObjPos.transform;
		Assert.True(All(RoleState.FightingDestroyObj));
		Assert.All(Zs, z => Assert.True(z.NearTarget(crystal, 2.5f) && z.curAnim == "attack"));
		// The crystal is damaged but not yet broken.
		Assert.InRange(Z.crystalBlood, 0, Z.fullCrystalBlood - 1);
		Assert.All(Zs, z => Assert.StartsWith("zombieAttack", Clip(z, 1)));
		// With 0.1 of blood left the next strikes break the crystal, and the blood is checked to
		// stop at 0, not below.
		Z.crystalBlood = 0.1f;
		foreach (Zombie z in Zs) z.SetAttackTimeInterval(0); // they would strike every frame
		Scene.Frames(0.1f);
		Assert.Equal(0, Z.crystalBlood);
		Assert.True(GameR.gameManager.bGameOver);
		Assert.False(GameR.gameManager.bWin);
		Assert.Equal(GameState.QGAMEOVER, GameR.gameState);
		Assert.True(QDT.qdt.resultLost.activeSelf && !QDT.qdt.resultWin.activeSelf);
		Assert.Equal(new[] { 1, -1 }, new[] { armor.count, armor.damage }); // lost once: worn once
	}

	[Fact]
	public void AThrownDecoyDrawsTheZombiesOffTheCrystalTillItsTimeRunsOut()
	{
		Game.Begin();
		PropR decoy = GameR.propManager.getDecoy();
		decoy.setCount(1, false);
		Battle.Load(1);
		foreach (Zombie z in Zs) z.SetHitPlayRandom(1);
		Scene.Frames(10);
		Scene.Click(Scene.Button("Decoy", PlayUI.playUIScript, "PlayBtnResponse"));
		Transform egg = GameObject.FindGameObjectWithTag("Egg").transform;
		Assert.Equal(0, decoy.count);
		float blood = Z.crystalBlood;
		Scene.Frames(2.5f);
		Assert.True(All(RoleState.FightingEggObj));
		Assert.All(Zs, z => Assert.True(z.NearTarget(egg, 2.5f)));
		// The egg is checked 2.5 + 7.4 = 9.9 s after the throw, while still there, and found gone
		// by 10.1 s.
		Scene.Frames(7.4f);
		Assert.True(egg && Egg.bHasEgg);
		Scene.Frames(0.2f);
		Assert.False(egg || Egg.bHasEgg);
		Assert.Equal(blood, Z.crystalBlood);
		Scene.Frames(3);
		Assert.True(All(RoleState.FightingDestroyObj));
		// After the decoy, the wave goes back to the crystal and damages it again.
		Assert.True(Z.crystalBlood < blood);
	}

	[Fact]
	public void HitZombiesAndBossesDieWithTheirOwnCountsTagSoundAndCoins()
	{
		Game.Begin();
		Battle.Load(1);
		Zombie[] zs = Zs;
		Transform body = zs[0].transform.FindChild("Body");
		body.gameObject.SendMessageUpwards("ApplyDamage", false); // 70 of 74.4
		Assert.NotEqual(RoleState.Die, zs[0].roleState);
		Assert.True(QDT.qdt.enemyBlood.gameObject.activeSelf);
		// 70 of 74.4 leaves 4.4 / 74.4, about 0.059, of the bar.
		Assert.InRange(QDT.qdt.enemyBlood.value, 0.05f, 0.07f);
		Assert.Equal("hited", Clip(zs[0], 2));
		body.gameObject.SendMessageUpwards("ApplyDamage", false);
		Assert.Equal(RoleState.Die, zs[0].roleState);
		Assert.Equal("ZombieDeath", zs[0].tag);
		Assert.StartsWith("zombieDie", Clip(zs[0]));
		Assert.False(QDT.qdt.enemyBlood.gameObject.activeSelf);
		Assert.Equal(8, GameManagerR.rewardCoins); // 10 less its 2 hits
		Scene.Frames(Scene.Step);
		Assert.True(zs[0].animation.IsPlaying("die"));
		body.gameObject.SendMessageUpwards("ApplyDamage", false); // the dead take no more
		Assert.Equal(1, Z.zkilledCount);
		Battle.Kill(zs[1], true); // one head shot
		Assert.Equal(new[] { 2, 1 }, new[] { Z.zkilledCount, Z.headshots });
		Assert.True(QDT.qdt.headShot.gameObject.activeSelf);
		Assert.Equal(8 + 9, GameManagerR.rewardCoins);
		Assert.Equal(0, Z.bkilledCount);

		Game.Begin();
		Battle.Load(6);
		// Waves are cleared 3.1 s apart until the first zombie is a boss, for at most 50 rounds.
		for (int guard = 0; (Zs.Length == 0 || Zs[0].zmb != ZMB.Boss) && guard < 50; guard++)
		{
			foreach (Zombie z in Zs) Battle.Kill(z);
			Scene.Frames(3.1f);
		}
		Zombie boss = Zs.Single();
		// The reward is reset so that only the boss's reward is counted.
		GameManagerR.rewardCoins = 0;
		int hits = 0;
		for (; boss.roleState != RoleState.Die; hits++) boss.transform.FindChild("Body").gameObject.SendMessageUpwards("ApplyDamage", false);
		Assert.Equal(19, hits); // five times a gangster's blood: 1290 / 70
		Assert.Equal(new[] { 12, 1 }, new[] { Z.zkilledCount, Z.bkilledCount });
		Assert.Equal("ZombieDeath", boss.tag);
		Assert.StartsWith("zombieDie", Clip(boss));
		Assert.Equal(3, GameManagerR.rewardCoins); // the least reward
	}
}
