/*
 * Tests the battle's recommended-weapon and pause screens, reached from the play bar. Load starts
 * level 2 with those screens added, after making every gun in the first recommend list owned
 * except 22. Each test clicks buttons through Scene.Click. It then steps frames with Host.Frame or
 * Scene.Frames where the effect lands later, such as the gun swap or the scene change.
 */
using UnityEngine;
using Xunit;

// The battle's recommended weapon and pause screens, opened from the play bar.
public class PauseTests
{
	static PlayerR P { get { return PlayerRManager.player; } }

	// Level 2 with the two screens; the recommended weapon is 22, the only one of the first list not owned.
	static void Load()
	{
		Game.Begin();
		foreach (int i in WeaponRecommend.WR1) GameR.weaponManager.GetWeapon(i).setActive(i != 22, false);
		Battle.Load(2, () =>
		{
			Scene.Screen<TJWpUI>();
			PauseUI pause = Scene.Screen<PauseUI>();
			// The pause screen's tween field is set to its "tween" child.
			pause.tween = Scene.Child<TweenPosition>(pause.transform, "tween");
			Scene.Screen<ProgressUI>();
		});
	}

	static TJWpUI OpenRecommended()
	{
		Scene.Click("RecommandWP", PlayUI.playUIScript, "PlayBtnResponse");
		return TJWpUI.tJWpUIScript;
	}

	[Fact]
	public void TheRecommendedWeaponShowsItsNameSpriteAndPriceAndUnlockBuysItWithCoinsAndSwitchesToIt()
	{
		Load();
		WeaponR w = GameR.weaponManager.GetWeapon(22);
		// Coins are the price plus 7, so exactly 7 remain after the unlock.
		P.setCoins(w.price + 7);
		TJWpUI ui = OpenRecommended();
		Assert.True(ui.tJWpUI.activeSelf);
		Assert.Equal(GameState.WPTJ, GameR.gameState);
		Assert.Equal(w.name, ui.gunName.text);
		Assert.Equal(w.spriteName, ui.gunSprite.spriteName);
		// The price label is the price followed by GameStringR.coins.
		Assert.Equal(w.price + GameStringR.coins, ui.price.text);

		Scene.Click("Unlock", ui, "TJWpBtnResponse");
		// One frame is stepped before the swapped gun, a clone named after weapon 22 and tagged
		// Player, is checked.
		Host.Frame(Scene.Step);
		Assert.True(w.active);
		Assert.Equal(7, P.coins);
		Assert.Equal(22, P.curSelectedGun);
		Assert.Equal("Weapon22 (Clone)", GameObject.FindGameObjectWithTag("Player").name);
		Assert.False(ui.tJWpUI.activeSelf);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
	}

	[Fact]
	public void WithoutCoinsUnlockGrantsNothingAndOKReturnsToPlay()
	{
		Load();
		// With no coins, Unlock grants nothing, shows noCoins and leaves the screen open. OK then
		// closes it.
		P.setCoins(0);
		int gun = P.curSelectedGun;
		TJWpUI ui = OpenRecommended();
		Scene.Click("Unlock", ui, "TJWpBtnResponse");
		Assert.False(GameR.weaponManager.GetWeapon(22).active);
		Assert.Equal(gun, P.curSelectedGun);
		Assert.Equal(GameStringR.noCoins, ShowMessage.msg.msgLabel.text);
		Assert.True(ui.tJWpUI.activeSelf);

		Scene.Click("OK", ui, "TJWpBtnResponse");
		Assert.False(ui.tJWpUI.activeSelf);
		Assert.True(PlayUI.playUIScript.playUI.activeSelf);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
	}

	[Fact]
	public void TheSecondListIsRecommendedOnceTheFirstIsOwnedAndNothingOnceAllAre()
	{
		Game.Begin();
		foreach (int i in WeaponRecommend.WR1) GameR.weaponManager.GetWeapon(i).setActive(true, false);
		// Once the first list is owned, the pick comes from the second list; which of its guns is
		// picked is not checked.
		Assert.Contains(WeaponRecommend.getRecommendWeaponIndex(), WeaponRecommend.WR2);
		foreach (int i in WeaponRecommend.WR2) GameR.weaponManager.GetWeapon(i).setActive(true, false);
		Assert.Equal(-1, WeaponRecommend.getRecommendWeaponIndex());
	}

	[Fact]
	public void PauseSwitchesSoundAndContinueSavesTheSensitivityAndResumes()
	{
		Load();
		Scene.Click("Pause", PlayUI.playUIScript, "PlayBtnResponse");
		PauseUI p = PauseUI.pauseUIScript;
		Assert.True(p.qPause.activeSelf);
		Assert.Equal(GameState.PAUSE, GameR.gameState);

		Scene.Click("MusicBottom", p, "PauseBtnResponse");
		Assert.False(GameR.bSound);
		Scene.Click("MusicBottom", p, "PauseBtnResponse");
		Assert.True(GameR.bSound);

		// A slider value of 0.5 is saved as 0.6, checked to three decimals.
		p.sensitivity.value = 0.5f;
		Scene.Click("ContinueButton", p, "PauseBtnResponse");
		Assert.False(p.qPause.activeSelf);
		Assert.Equal(GameState.GAMEPLAY, GameR.gameState);
		Assert.True(PlayUI.playUIScript.playUI.activeSelf);
		Assert.Equal(0.6f, PreviewLabs.PlayerPrefs.GetFloat(GameR.sensitivityStr, 0), 3);
	}

	// A drag that starts on no button turns the view at the sensitivity the pause screen saves (0.35, then 0.7);
	// paused, it does not.
	[Fact]
	public void ADragOnTheViewTurnsItAtTheSensitivityButNotWhilePaused()
	{
		Load();
		GameR.sensitivityValue = 0.35f;
		Transform cam = Camera.mainCamera.transform;
		float y = cam.eulerAngles.y;
		// At 0.35, a drag of (20, 10) turns the yaw by 20 × 0.35 = 7 and the pitch by 10 × 0.35 =
		// 3.5 upward. Mathf.Repeat keeps the yaw difference in 0 to 360 across the wrap.
		UICamera.fallThrough.SendMessage("OnDrag", new Vector2(20, 10));
		Host.Frame(Scene.Step);
		Assert.Equal(7f, Mathf.Repeat(cam.eulerAngles.y - y, 360), 3);
		Assert.Equal(-3.5f, MoveR.camXAngle, 3); // up: a negative pitch

		Scene.Click("Pause", PlayUI.playUIScript, "PlayBtnResponse");
		y = cam.eulerAngles.y;
		UICamera.fallThrough.SendMessage("OnDrag", new Vector2(20, 0));
		// This is checked without stepping a frame.
		Assert.Equal(y, cam.eulerAngles.y);
		PauseUI.pauseUIScript.sensitivity.value = 0.6f;
		Scene.Click("ContinueButton", PauseUI.pauseUIScript, "PauseBtnResponse");
		UICamera.fallThrough.SendMessage("OnDrag", new Vector2(20, 0));
		// y was taken before the paused drag, which did not turn the view. After the slider is set
		// to 0.6 and saved as 0.7, a 20-unit drag gives 14.
		Assert.Equal(14f, Mathf.Repeat(cam.eulerAngles.y - y, 360), 3);
	}

	[Fact]
	public void QuitClearsTheBattleAndLoadsTheMenuScene()
	{
		Load();
		// An empty "UI" scene is registered for Quit to load.
		Host.AddScene("UI", 0, () => { });
		int yd = GameR.gameManager.ydcount;
		Scene.Click("Pause", PlayUI.playUIScript, "PlayBtnResponse");
		Scene.Click("QuitButton", PauseUI.pauseUIScript, "PauseBtnResponse");
		// One frame after Quit, the map and gangsters are gone and ydcount has risen by one, but
		// map2 is still the loaded level. The menu scene is in place one frame later.
		Host.Frame(Scene.Step);
		Assert.Equal(yd + 1, GameR.gameManager.ydcount);
		Assert.Empty(GameObject.FindGameObjectsWithTag("MAP"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
		Assert.Equal("map2", Application.loadedLevelName);
		Scene.Frames(1);
		Assert.Equal("UI", Application.loadedLevelName);
	}
}
