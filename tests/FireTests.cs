/*
 * Tests the player's shooting and the damage he takes in the level-2 battle. Battle2 starts the
 * game and loads level 2 with its wall lifted to y = 50 and widened. It then switches to the given
 * gun, steps one frame and returns the wave's gangsters. Fire presses a FireBtnClick, steps frames
 * of Scene.Step for s seconds with the camera aimed at a target or straight up, then releases it.
 * Clones counts the effects a shot leaves behind.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The player's fire (the fire button held) and the damage he takes, in the level-2 battle (three gangsters).
public class FireTests
{
	/// <summary>
	/// Read on every access, since Game.Begin makes a new player and new managers for each test.
	/// </summary>
	static PlayerR P { get { return PlayerRManager.player; } }
	static WeaponR W { get { return GameR.weaponManager.GetCurSelectWeapon(); } }

	// The battle, with a wall up in the sky; `gun` drawn as the play bar's SwitchGun draws it.
	static Gangster[] Battle2(int gun)
	{
		Game.Begin();
		// The wall is 99 × 99 at height 50, so a shot aimed at a point 99 up passes through it and
		// leaves a hitWallEffect.
		Battle.Load(2, () => { Collider c = Scene.Child<Collider>(null, "Wall"); c.transform.position = Vector3.up * 50; c.size = new Vector3(99, 1, 99); });
		GameR.weaponManager.SwitchWeapon(gun);
		Host.Frame(Scene.Step);
		return Battle.Wave<Gangster>();
	}

	// The fire button held for `s` seconds, the camera on `aim` (the sky if null).
	static void Fire(float s, Transform aim = null)
	{
		GameObject b = new GameObject("Fire");
		b.AddComponent<FireBtnClick>().OnPress(true);
		// Runs about s / Step frames, each one a chance to fire while the button stays pressed.
		for (float t = 0; t < s; t += Scene.Step)
		{
			// The aim is set before each frame, so every shot goes where the camera looks on that
			// frame.
			Camera.mainCamera.transform.LookAt(aim ? aim.position : Vector3.up * 99);
			Host.Frame(Scene.Step);
		}
		b.GetComponent<FireBtnClick>().OnPress(false);
	}

	/// <summary>
	/// Counts objects tagged "EF" whose name is the prefab's name followed by " (Clone)".
	/// </summary>
	static int Clones(string name) { return GameObject.FindGameObjectsWithTag("EF").Count(g => g.name == name + " (Clone)"); }

	[Fact]
	public void HeldFireShootsAtTheGunsIntervalThroughTheAimHittingHeadsBodiesOrTheWall()
	{
		Gangster[] w = Battle2(6); // the sub gun, a rifle: 0.12 s a shot
		Fire(0.5f, w[0].transform.FindChild("Head"));
		Assert.Equal(4, P.shootCount); // on the first frame, then every fourth
		// A full clip of 30 less the 4 shots fired.
		Assert.Equal(30 - 4, W.bullets);
		Assert.Equal(P.shootCount, P.shoothited);
		Assert.Equal(RoleState.Die, w[0].roleState);
		Assert.Equal(1, BFAndZombieModeManager.headshots);
		Assert.True(QDT.qdt.headShot.gameObject.activeSelf);
		// Bullets over clips: 26 left in the clip and 2 spare clips, one of which the reload test
		// later spends.
		Assert.Equal("26/2", PlayUI.playUIScript.gunClip.text);
		Assert.True(Clones("bloodOutEffectGreen") > 0);

		Transform t = w[1].transform; // halfway to the player, before every other gangster (at 14 to 20): nothing stands between
		// Halving z brings this gangster halfway to the player.
		t.position = new Vector3(t.position.x, t.position.y, t.position.z / 2);
		Fire(0.1f, t.FindChild("Body"));
		// One body shot leaves the gangster hurt but alive, its bar between full and empty.
		Assert.InRange(w[1].bloodSlider.value, 0.01f, 0.99f);
		Assert.Equal(1, BFAndZombieModeManager.headshots);
		Fire(0.2f);
		// 4 + 1 + 1 = 6 shots fired; the sky shot hits only the wall, so 5 hits.
		Assert.Equal(6, P.shootCount);
		Assert.Equal(5, P.shoothited);
		Assert.Equal(1, Clones("hitWallEffect"));
	}

	[Fact]
	public void AnEmptyClipReloadsWhenTheReloadHasPlayedAndWithoutClipsFireIsDry()
	{
		Battle2(6);
		W.setBullets(0, false);
		Fire(0.6f);
		PlayerRManager m = PlayerRManager.playerRManager;
		Assert.Equal(PlayerState.RELOAD, m.playerState);
		Animator a = m.gunObject.GetComponent<Animator>();
		// The reload shows on the gun's Animator as iBLState 4.
		Assert.Equal(4, a.GetInteger("iBLState")); // RELOAD
		// The reload finishes only once its animation has played: the clip is still empty at 0.9 s
		// and full by 1.1 s.
		a.Play("Base Layer.Reload");
		Scene.Frames(0.9f);
		Assert.Equal(0, W.bullets);
		Scene.Frames(0.2f);
		// The reload refills the clip to 30 and spends one of the 2 clips.
		Assert.Equal(new[] { 30, 1 }, new[] { W.bullets, W.clips });
		Assert.Equal(PlayerState.IDLE, m.playerState);
		Fire(0.4f); // shooting again 0.3 s later
		Assert.Equal(29, W.bullets);

		W.setBullets(0, false);
		W.setClips(0, false);
		Fire(0.2f);
		// With no bullets and no clips, firing only shows noBullets.
		Assert.Equal(GameStringR.noBullets, ShowMessage.msg.msgLabel.text);
		Assert.Equal(new[] { 0, 0 }, new[] { W.bullets, W.clips });
	}

	[Fact]
	public void TheGrenadeSlotThrowsAGrenadeASecondLaterThenCoolsDownAndWithNoneLeftFireIsDry()
	{
		// Slot 25 is the grenade slot.
		Battle2(25);
		PropR g = GameR.propManager.getCurSelectedGrenades();
		g.setCount(2, false);
		// The grenade count drops while the button is held, but the bomb is only thrown about a
		// second later, so none exists yet.
		Fire(0.9f);
		Assert.Equal(1, g.getCount());
		Assert.Equal(0, Clones("Bomb0"));
		Scene.Frames(0.2f);
		Assert.True(GameObject.Find("Bomb0 (Clone)").rigidbody.velocity.magnitude > 0);
		Assert.True(PlayUI.playUIScript.gCool.gameObject.activeSelf);
		// Firing during the cool-down throws nothing and shows gCooling.
		Fire(1);
		Assert.Equal(GameStringR.gCooling, ShowMessage.msg.msgLabel.text);
		Scene.Frames(8);
		// After the cool-down the second grenade is thrown: none left, two bombs thrown.
		Fire(1.5f);
		Assert.Equal(new[] { 0, 2 }, new[] { g.getCount(), Clones("Bomb0") });
		Scene.Frames(10);
		Fire(0.5f);
		Assert.Equal(GameStringR.noBombs, ShowMessage.msg.msgLabel.text);
		Assert.Equal(2, Clones("Bomb0"));
	}

	[Fact]
	public void AFightingGangstersHitsTakeBloodShownOnTheBarWithAFlashAndAtZeroTheGameIsLostTwoSecondsLater()
	{
		Gangster[] w = Battle2(6);
		float full = P.blood;
		// hitPlayRandom 1 makes every gangster shot hit; 0 makes every one miss.
		foreach (Gangster g in w) g.hitPlayRandom = 1;
		Fire(0.1f, w[0].transform.FindChild("Body")); // shot, it fights
		// Up to 300 frames until the fighting gangster's first hit lands.
		for (int i = 0; i < 300 && P.blood == full; i++) Host.Frame(Scene.Step);
		PlayUI ui = PlayUI.playUIScript;
		Assert.True(P.blood < full);
		Assert.Equal("" + (int)P.blood, ui.bloodLabel.text);
		// The bar shows remaining blood over full, to 3 places.
		Assert.Equal(P.blood / full, ui.bloodSlider.value, 3);
		Assert.True(ui.blood.gameObject.activeSelf && ui.blood.enabled);

		PlayerRManager m = PlayerRManager.playerRManager;
		foreach (Gangster g in w) g.hitPlayRandom = 0;
		// DoHide toggles crouching: damage taken while crouched is ignored, and the second call
		// stands him up so the next hit lands.
		m.DoHide(); // no harm crouching
		float b = P.blood;
		m.ApplyDamage(10);
		Assert.Equal(b, P.blood);
		m.DoHide();
		// More damage than blood left: blood stops at 0 and the player dies.
		m.ApplyDamage(b + 10);
		Assert.Equal(0, P.blood);
		Assert.Equal(PlayerState.DIE, m.playerState);
		Assert.Equal("0", ui.bloodLabel.text);
		int shots = P.shootCount, bullets = W.bullets;
		Fire(0.5f); // dead, he no longer shoots
		Assert.Equal(new[] { shots, bullets }, new[] { P.shootCount, W.bullets });
		// The lost game follows death after 1.4 to 1.6 s.
		Scene.Frames(1.4f);
		Assert.False(GameR.gameManager.bGameOver);
		Scene.Frames(0.2f);
		Assert.True(GameR.gameManager.bGameOver && !GameR.gameManager.bWin);
		Assert.True(QDT.qdt.resultLost.activeSelf);
		Assert.Equal(GameState.QGAMEOVER, GameR.gameState);
	}
}
