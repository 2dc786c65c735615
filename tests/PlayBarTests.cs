/*
 * Tests the battle play bar by clicking its buttons through Tap and reading back the player, the
 * weapon and prop managers and the bar's labels. Battles are loaded after Game.Begin, with any
 * counts the test depends on set before Battle.Load. Time is advanced with Scene.Frames wherever a
 * reload, a zoom, a run, a cooldown or a blink has to finish. Bar, P, Body and Msg read the live
 * static instances at the moment of each call.
 */
using UnityEngine;
using Xunit;

// The play bar's buttons in battle (PlayUI.PlayBtnResponse) and what the bar shows.
public class PlayBarTests
{
	static PlayUI Bar { get { return PlayUI.playUIScript; } }
	static PlayerRManager P { get { return PlayerRManager.playerRManager; } }
	static Transform Body { get { return GameObject.FindGameObjectWithTag("PlayerObj").transform; } }
	static string Msg { get { return ShowMessage.msg.msgLabel.text; } }

	static void Tap(string name)
	{
		// Tap clicks the bar's button with that name, wired to PlayBtnResponse.
		Scene.Click(Scene.Button(name, Bar, "PlayBtnResponse"));
	}

	[Fact]
	public void ReloadRefillsTheClipSniperTogglesTheScopeAndCrouchToggles()
	{
		Game.Begin();
		Battle.Load(1); // with the main gun, a sniper rifle
		WeaponR w = GameR.weaponManager.GetCurSelectWeapon();
		// The clip is left with one bullet so the reload can be seen refilling it.
		w.setBullets(1, false);
		int clips = w.getClips();
		Scene.Frames(0.6f);
		Tap("Reload");
		Assert.Equal(PlayerState.RELOAD, P.playerState);
		Host.Frame(Scene.Step); // the controller enters the state the bar asks for
		// The gun's animator is put in its Reload state. After 1.2 s, the clip holds a full
		// getBulletsPerClip and one spare clip is used.
		P.gunObject.GetComponent<Animator>().Play("Base Layer.Reload");
		Scene.Frames(1.2f);
		Assert.Equal(new[] { w.getBulletsPerClip(), clips - 1 }, new[] { w.getBullets(), w.getClips() });

		// After one second with the scope on, the sight flag is set, the sniper panel is fully
		// opaque, the FOV is at most 1.8 below GameR.fov, and the left-right move controls are
		// hidden. Turning it off puts the FOV back to 60 at once.
		Tap("Sniper");
		Scene.Frames(1);
		Assert.True(PlayerRManager.bSight);
		Assert.Equal(1f, Bar.sniperPanel.GetComponent<UIPanel>().alpha, 2);
		Assert.InRange(Camera.mainCamera.fov, GameR.fov - 1.8f, GameR.fov); // zoomed in by 1.8 a frame
		Assert.False(Bar.leftRightMoveUI.activeSelf);
		Tap("Sniper");
		Assert.False(PlayerRManager.bSight);
		Assert.Equal(60, Camera.mainCamera.fov);

		Tap("Crouch");
		Assert.Equal(PlayerState.IDLECROUCH, P.playerState);
		Tap("Crouch");
		Assert.Equal(PlayerState.IDLE, P.playerState);
	}

	[Fact]
	public void SwitchGunSwapsMainAndSubInZombieModeAndSubAndGrenadeInSniperModeWhereClipsBuysGrenades()
	{
		Game.Begin();
		Battle.Load(1);
		PlayerR p = PlayerRManager.player;
		// In zombie mode, SwitchGun swaps the main gun and the sub gun, and the Player-tagged
		// clone is named after the gun now held.
		Tap("SwitchGun");
		Assert.Equal(p.curSelectedSubGun, p.curSelectedGun);
		Assert.Equal("Weapon" + p.curSelectedSubGun + " (Clone)", GameObject.FindGameObjectWithTag("Player").name);
		Tap("SwitchGun");
		Assert.Equal(p.curSelectedMainGun, p.curSelectedGun);

		// In sniper mode, SwitchGun moves to 25, the grenade slot, where the clip label is "0".
		// Clips there buys five grenades with coins for exactly five.
		GameR.modeManager.setCurMode(GameMode.SniperMode);
		Tap("SwitchGun");
		Assert.Equal(25, p.curSelectedGun);
		Assert.Equal("0", Bar.gunClip.text);
		PropR g = GameR.propManager.getCurSelectedGrenades();
		int n = g.count;
		p.setCoins(5 * g.getPrice());
		Tap("Clips"); // grenades in the grenade slot
		Assert.Equal("X" + (n + 5), Bar.gCount.text);
		Tap("SwitchGun");
		Assert.Equal(p.curSelectedSubGun, p.curSelectedGun);
	}

	[Fact]
	public void ClipsMedicalGrenadeAndDecoyUseWhatIsLeftOrBuyFiveWithCoinsAndCoolDown()
	{
		Game.Begin();
		PlayerR p = PlayerRManager.player;
		PropR med = GameR.propManager.getMedical(), g = GameR.propManager.getCurSelectedGrenades(), egg = GameR.propManager.getDecoy();
		// Counts are set before loading: one medical kit, one grenade and no decoys.
		med.setCount(1, false);
		g.setCount(1, false);
		egg.setCount(0, false);
		Battle.Load(1);
		WeaponR w = GameR.weaponManager.GetCurSelectWeapon();
		int clips = w.getClips();
		// The coins cover exactly five clips, five medical kits and five decoys, but no grenades.
		p.setCoins(5 * w.getClipPrice() + 5 * med.getPrice() + 5 * egg.getPrice());
		Tap("Clips");
		Assert.Equal(clips + 5, w.getClips());
		Assert.Equal(w.getBullets() + "/" + w.getClips(), Bar.gunClip.text);

		p.setBlood(p.fullBlood - 10);
		// The one kit heals to full and leaves 0. The next tap, with none left, buys five.
		Tap("Medical");
		Assert.Equal(new[] { p.fullBlood, 0 }, new[] { p.blood, med.count });
		Assert.Equal("" + (int)p.fullBlood, Bar.bloodLabel.text);
		Tap("Medical");
		Assert.Equal(5, med.count);

		// With no decoys, the first tap buys five. The second uses one, leaving 4. The third falls
		// in the cooldown, shows eCooling and uses nothing.
		Tap("Decoy");
		Assert.Equal(5, egg.count);
		Assert.Equal("X5", Bar.eggCount.text);
		Tap("Decoy");
		Tap("Decoy");
		Assert.Equal(GameStringR.eCooling, Msg);
		Assert.Equal(4, egg.count);
		Scene.Frames(0.1f);
		Assert.True(Bar.eggCool.gameObject.activeSelf);

		// The last grenade is thrown and spawns Bomb0. The next tap would buy five, but no coins
		// are left, so noCoins shows and coins stay at 0.
		Tap("Grenade");
		Assert.Equal(0, g.count);
		Scene.Frames(0.1f);
		Assert.True(Bar.gCool.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Bomb0 (Clone)"));
		Tap("Grenade");
		Assert.Equal(GameStringR.noCoins, Msg);
		Assert.Equal(0, p.coins);
	}

	[Fact]
	public void NewGiftOpensItsScreenAndToLeftAndToRightRunToTheSidePointsTakingNoOtherButton()
	{
		Game.Begin();
		Battle.Load(2, () => Scene.Screen<NewPGiftUI>());
		Tap("NewGift");
		Assert.True(NewPGiftUI.newpGiftUIScript.newpGiftUI.activeSelf);
		Assert.Equal(GameState.NEWPGIFT, GameR.gameState);
		NewPGiftUI.newpGiftUIScript.ShowNewPGiftUI(false); // its close button

		Tap("ToLeft");
		Assert.Equal(PlayerState.RUN, P.playerState);
		// Crouch is not taken while running. After 3 s, the body is within 0.11 of side point 1,
		// and ToRight takes it to point 2.
		Tap("Crouch"); // no button while running
		Scene.Frames(3);
		Assert.Equal(PlayerState.IDLE, P.playerState);
		Assert.InRange(Vector3.Distance(PlayerRManager.playerMovePoints[1].position, Body.position), 0, 0.11f);
		Tap("ToRight");
		Scene.Frames(3);
		Assert.InRange(Vector3.Distance(PlayerRManager.playerMovePoints[2].position, Body.position), 0, 0.11f);
	}

	[Fact]
	public void TheBarCountsKillsShowsTheComboAndBlinksEmptyCounters()
	{
		Game.Begin();
		GameR.propManager.getMedical().setCount(0, false);
		Battle.Load(2);
		// The wave has three gangsters, so one kill shows "1/3" and fills a third of the slider. A
		// second kill shows combo 2.
		Battle.Kill(Battle.Wave<Gangster>()[0]);
		Bar.updatePlayData(); // as the held fire button does each frame
		Assert.Equal("1/3", Bar.killCount.text);
		Assert.Equal(1 / 3f, Bar.leftSlider.value, 3);
		Battle.Kill(Battle.Wave<Gangster>()[0]);
		Assert.Equal("Combo 2", Bar.combo.text);
		Assert.Equal("X2", Bar.X.text);
		Scene.Frames(1);
		Color c = Bar.medicalSS.color;
		// With no medical kits, their counter's colour changes within 0.55 s. The clip counter,
		// which is not empty, stays white.
		Scene.Frames(0.55f);
		Assert.NotEqual(c, Bar.medicalSS.color);
		Assert.Equal(Color.white, Bar.clipSS.color);
		// Six seconds after the last kill, the combo label is hidden.
		Scene.Frames(6);
		Assert.False(Bar.combo.gameObject.activeSelf);
	}
}
