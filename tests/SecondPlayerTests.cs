/*
 * Tests PlayerScript's shoot button in a map scene of its own, with CameraChange for the aim view
 * and an Enemy ten units ahead. Load builds the scene with ten gun objects, each holding a
 * qiangkou particle system, lets Scene.Fill make the script's other engine-typed fields, and wires
 * the camera so Camera.main finds it. Press and Tap send NGUI's OnPress to the button; the first
 * press of a gun aims and later ones fire. Reloads are moved on by playing the animator states the
 * tests name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The second player control: PlayerScript and its shoot button, in a scene of their own.
public class SecondPlayerTests
{
	PlayerScript p;
	CameraChange ca;
	GameObject button;
	Enemy enemy;
	Animator animator;

	void Load(int gun)
	{
		Game.Begin();
		// These flags are static and outlive a test, so each Load clears them first.
		GameManager.isShoot = GameManager.isReload = GameManager.isPreShoot = CameraShake2.isshakeCamera = false;
		Scene.Load("map1", () =>
		{
			GameObject scripts = new GameObject("Scripts");
			p = scripts.AddComponent<PlayerScript>();
			ca = scripts.AddComponent<CameraChange>();
			scripts.AddComponent<GameManager>();
			p.index = gun;
			p.guns = new List<GameObject>();
			// Child returns the particle system; its parent is the gun object added to the list,
			// ten of them so any index from 0 to 9 is valid.
			for (int i = 0; i < 10; i++) p.guns.Add(Scene.Child<ParticleSystem>(new GameObject("Gun" + i).transform, "qiangkou").transform.parent.gameObject);
			// Fill runs after guns is set and only fills engine-typed fields still null, such as
			// player, cameraSelf, bulletLabel and psFlow.
			Scene.Fill(p);
			animator = p.player.gameObject.AddComponent<Animator>();
			p.player.tag = "Player";
			p.psFlow.gameObject.AddComponent<ParticleSystem>();
			GameObject cam = p.cameraSelf.gameObject;
			cam.tag = "MainCamera";
			// The tag and Camera make this Camera.main, whose fov the sniper tests read.
			cam.AddComponent<Camera>();
			cam.AddComponent<CameraShake>();
			// The tweens start disabled, so a sniper shot enabling TweenRotation is what the shake
			// assertions can see.
			cam.AddComponent<TweenPosition>().enabled = false;
			cam.AddComponent<TweenRotation>().enabled = false;
			ca.cameraSelf = p.cameraSelf;
			Scene.Fill(ca);
			// The far point is 2 behind the origin; after the first press the camera is expected
			// at the close point near 0.
			ca.farPoint.position = new Vector3(0, 0, -2);
			ca.sight.SetActive(false);
			enemy = new GameObject("Enemy") { tag = "Enemy" }.AddComponent<Enemy>();
			enemy.transform.position = new Vector3(0, 0, 10);
			// The enemy stands at z 10 with a 3-unit box, so its near face is at 8.5, where the
			// hit effect lands (8 to 9 below).
			enemy.gameObject.AddComponent<Collider>().size = Vector3.one * 3;
			button = new GameObject("Shoot");
			button.AddComponent<ShootButton>();
		});
	}

	void Press(bool down)
	{
		button.SendMessage("OnPress", down);
	}

	void Tap()
	{
		Press(true);
		Press(false);
	}

	[Fact]
	public void TheFirstPressAimsATapFiresOnceAndHeldTheAkFiresOnUntilEmptyThenReloads()
	{
		Load(1);
		Tap();
		Scene.Frames(0.5f);
		Assert.True(ca.isStand);
		Assert.InRange(p.cameraSelf.position.z, -0.1f, 0f); // moved to the close point
		Assert.Equal("3", p.bulletLabel.text);
		Tap();
		Scene.Frames(0.3f);
		Assert.Equal("2", p.bulletLabel.text);
		Press(true);
		Scene.Frames(0.5f);
		Assert.Equal("0", p.bulletLabel.text);
		// Three AK rounds of 1 damage each take the 10 hp to 7.
		Assert.Equal(7, enemy.hp);
		Assert.True(GameManager.isReload);
		Assert.False(GameManager.isShoot || GameManager.isPreShoot || ca.isStand);
	}

	[Fact]
	public void ASniperRifleFirstPressShowsTheSightWithANarrowView()
	{
		Load(7);
		Press(true);
		Scene.Frames(0.5f);
		Assert.True(ca.isStand && GameManager.isPreShoot && ca.sight.activeSelf);
		// The sight narrows the camera to 20; the TRG test expects 60 again once the sight closes.
		Assert.Equal(20f, Camera.main.fov);
	}

	// shake: 0 the hand gun's one shake, 1 the automatic guns' shake, 2 the snipers' tweens, 3 none
	[Theory]
	[InlineData(0, 2, 0)] // hand gun
	[InlineData(1, 1, 1)] // AK
	[InlineData(3, 1, 1)] // M4
	[InlineData(6, 5, 3)] // shotgun
	[InlineData(7, 10, 2)] // Blt
	[InlineData(8, 10, 2)] // TRG42
	public void EachGunTypeFiresOneShotAtTheEnemyUnderTheAim(int gun, int damage, int shake)
	{
		Load(gun);
		Tap();
		// The first tap aims and the second fires: 3 rounds become 2 and hp drops by the gun's
		// damage.
		Tap();
		Scene.Frames(0.05f);
		Assert.Equal("2", p.bulletLabel.text);
		Assert.Equal(10 - damage, enemy.hp);
		Transform muzzle = p.guns[gun].transform.FindChild("qiangkou");
		Assert.True(muzzle.gameObject.activeSelf && muzzle.GetComponent<ParticleSystem>().isPlaying);
		Assert.InRange(p.psFlow.position.z, 8f, 9f); // the hit point on the enemy
		Assert.Equal(shake == 0, CameraShake2.isshakeCamera);
		Assert.Equal(shake == 1, p.cameraSelf.GetComponent<CameraShake>().shake > 0);
		Assert.Equal(shake == 2, p.cameraSelf.GetComponent<TweenRotation>().enabled);
	}

	[Fact]
	public void AnEmptyHandGunReloadsAndTheReloadStatePlayedThroughRefillsTheClip()
	{
		Load(0);
		Tap();
		Press(true);
		Scene.Frames(1f); // a shot each 0.4 s
		Assert.Equal("0", p.bulletLabel.text);
		// The hand gun's states run on layer 4; playing its shoot state moves it into reloading
		// and its reload state back to a full clip of 3.
		animator.Play("HandGun.ShootDirection", 4);
		Scene.Frames(0.6f);
		Assert.True(GameManager.isReload);
		Assert.False(GameManager.isShoot || ca.isStand);
		Tap(); // no shooting while reloading
		animator.Play("HandGun.Reload", 4);
		Scene.Frames(1.1f);
		Assert.False(GameManager.isReload || GameManager.isShoot);
		Assert.Equal("3", p.bulletLabel.text);
	}

	[Fact]
	public void TheTrgReloadsAfterEachShotClosingTheSight()
	{
		Load(8);
		Tap();
		Tap();
		Scene.Frames(0.5f);
		// TRG42 is on layer 5: after its shot state it reloads at once, closing the sight and
		// putting the fov back to 60.
		animator.Play("TRG42.ShootDirection", 5);
		Scene.Frames(1.1f);
		Assert.True(GameManager.isReload && GameManager.isShoot);
		Assert.False(ca.isStand || ca.sight.activeSelf);
		Assert.Equal(60f, Camera.main.fov);
		animator.Play("TRG42.Reload", 5);
		Scene.Frames(1.1f);
		Assert.False(GameManager.isReload || GameManager.isShoot);
		Assert.Equal("3", p.bulletLabel.text);
	}

	[Fact]
	public void ChangingGunShowsItSetsItsTypeAndLayerAndSwapsTheBullets()
	{
		Load(1);
		Tap();
		Tap();
		Scene.Frames(0.1f);
		p.ChangeGunObj(7);
		Assert.True(p.guns[7].activeSelf);
		Assert.False(p.guns[1].activeSelf);
		Assert.Equal(FireType.Blt, p.ft);
		// Gun 7's layer goes to full weight while layer 2, used by the AK, drops to 0.
		Assert.Equal(1f, animator.GetLayerWeight(7));
		Assert.Equal(0f, animator.GetLayerWeight(2));
		// Switching shows the Blt's 3000 rounds, and the AK's 2 rounds are kept for when it comes
		// back.
		Assert.Equal("3000", p.bulletLabel.text);
		Assert.False(ca.isStand || GameManager.isPreShoot);
		p.ChangeGunObj(1);
		Assert.Equal(FireType.Ak, p.ft);
		Assert.Equal("2", p.bulletLabel.text);
	}
}
