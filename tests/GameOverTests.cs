/*
 * Ends level 1 in a small "map1" scene that End builds, then checks what OverUI and QDT show and
 * pay. End registers the "UI" and "map2" scenes and fills map1 with the tagged objects the end
 * screens and PlayerRManager look up. It then sets the kill counts, reward, coins, shots and item
 * counts, marks the game over as won or lost and calls ShowGameOver. Each test then steps frames
 * and taps OverUI buttons through Tap, or pays an item through GameR.purchase. It reads coins,
 * stars, levels, game state and the loaded scene.
 */
using UnityEngine;
using Xunit;
using Z = BFAndZombieModeManager;

// The battle's end (OverUI, QDT's result) in a small "map1" scene.
public class GameOverTests
{
	/// <summary>
	/// Re-read on each access, since Game.Begin replaces the screens' game and the managers.
	/// </summary>
	static OverUI Over { get { return OverUI.overUIScript; } }
	static PlayerR P { get { return PlayerRManager.player; } }
	static PropR Armor { get { return GameR.propManager.getCurSelectedArmor(); } }

	/// <summary>
	/// Each result panel gets a TweenScale starting from zero scale; the tests later find the
	/// panels at zero scale once the end sequence moves on.
	/// </summary>
	static UITweener Tw(GameObject g) { TweenScale t = g.AddComponent<TweenScale>(); t.from = Vector3.zero; return t; }

	/// <summary>
	/// Each button is routed to OverUI's ResponseQOverBtn, the handler under test.
	/// </summary>
	static void Tap(string name) { Scene.Click(Scene.Button(name, Over, "ResponseQOverBtn")); }

	/// <summary>
	/// Counts the star objects placed under each of starsParent's entries.
	/// </summary>
	static int Stars() { int n = 0; foreach (GameObject s in Over.starsParent) n += s.transform.GetChildCount(); return n; }

	// Level 1 ends: 5 kills, 2 head shots, `hits` hits of 10 shots.
	static void End(bool win, int hits = 8)
	{
		Game.Begin();
		// These scenes let the Again and Back buttons load "map2" or "UI", which the tests then
		// read from Application.loadedLevelName.
		Host.AddScene("UI", 0, () => { });
		Host.AddScene("map2", 2, () => { });
		Scene.Load("map1", () =>
		{
			GameObject games = GameObject.FindGameObjectWithTag("Games");
			Scene.Fill(GamePlayR.gameSoundResPlay = games.AddComponent<GameSoundResPlayR>());
			Scene.Fill(GamePlayR.gameRes = games.AddComponent<GameResR>());
			Camera cam = Scene.Child<Camera>(new GameObject("CameraMain") { tag = "CameraMain" }.transform, "Camera");
			cam.gameObject.AddComponent<ARPGFollowCameraController>().tag = "MainCamera";
			Scene.Screen<PlayUI>().sniperPanel.AddComponent<UIPanel>();
			Scene.Screen<ProgressUI>();
			QDT q = Scene.Screen<QDT>();
			q.winTweeners = new[] { Tw(q.resultWin) };
			q.lostTweeners = new[] { Tw(q.resultLost) };
			OverUI o = Scene.Screen<OverUI>();
			o.tweeners = new[] { Tw(o.qOver) };
			// The player's body: a NavMeshAgent on PlayerObj with a Player child.
			NavMeshAgent po = new GameObject("PlayerObj") { tag = "PlayerObj" }.AddComponent<NavMeshAgent>();
			new GameObject("Player") { tag = "Player" }.transform.parent = po.transform;
			new GameObject("Arms") { tag = "Arms" };
			GameObject gun = Host.Prefab("Gun");
			gun.tag = "Player";
			PlayerRManager prm = gun.AddComponent<PlayerRManager>();
			Scene.Fill(prm);
			prm.gunObject.AddComponent<Animator>();
			// The gun object is the selected gun's prefab, so a resurrection can make a new one
			// from it.
			GameR.weaponManager.GetWeapon(P.curSelectedGun).setPref(gun);
		});
		GameR.weaponManager.SwitchWeapon(GameR.weaponManager.getCurSelectedGun()); // as StartGame
		Scene.Frames(Scene.Step);
		// 3 gangsters + 2 zombies + 0 bosses make the 5 kills, with 2 head shots.
		Z.curSelectLevel = 1; Z.gkilledCount = 3; Z.zkilledCount = 2; Z.bkilledCount = 0; Z.headshots = 2;
		GameManagerR.rewardCoins = 30;
		P.setCoins(100);
		P.shootCount = 10; P.shoothited = hits;
		Armor.setCount(2, false);
		GameR.propManager.getCurSelectedGloves().setCount(1, false);
		GameR.gameManager.SetbGameOver(true);
		GameR.gameManager.SetbWin(win);
		Over.ShowGameOver(); // as the last wave, the crystal or the player's death ends it
		Assert.True(QDT.qdt.resultWin.activeSelf == win && QDT.qdt.resultLost.activeSelf == !win);
		// The ending spends one armour (2 to 1) and the one pair of gloves, and sets the armour's
		// damage to -1.
		Assert.Equal(new[] { 1, -1, 0 }, new[] { Armor.count, Armor.damage, GameR.propManager.getCurSelectedGloves().count });
	}

	[Fact]
	public void AWinOpensTheNextLevelThenTheOverScreenCountsUp()
	{
		End(true);
		// The win opens level 2 at once, before the end screen appears.
		Assert.Equal(2, GameR.modeManager.zombieModeLevel);
		Scene.Frames(4.1f);
		Assert.Equal(Vector3.zero, QDT.qdt.resultWin.transform.localScale);
		Assert.True(Over.qOver.activeSelf && Over.winObj.activeSelf && Over.overItem.activeSelf);
		Assert.False(Over.gift.activeSelf || PlayUI.playUIScript.playUI.activeSelf);
		// The reward counts up: partway after 4.1 s, the full 30 four seconds later.
		Assert.InRange(int.Parse(Over.reward.text), 1, 29);
		Assert.Equal(new[] { "5", "2", "1" }, new[] { Over.kills.text, Over.headShots.text, Over.level.text });
		Assert.Equal(new[] { 1f, 0f }, new[] { P.mixedLevel, P.mixedLevelProcess }); // 5 + 2 * 1.5 kills >= 7
		Scene.Frames(4);
		Assert.Equal("30", Over.reward.text);
		// 100 + 30 reward = 130, written to prefs as well.
		Assert.Equal(new[] { 130, 130 }, new[] { P.coins, PreviewLabs.PlayerPrefs.GetInt(PlayerR.PlayerRCoins, 0) }); // the reward paid, saved
		// 8 of 10 hits is 0.8, over 0.7: three stars, saved for level 1.
		Assert.Equal(new[] { 3, 3 }, new[] { Stars(), GameR.modeManager.getStars(1) });
		Tap("AgainBottom");
		Scene.Frames(Scene.Step);
		Assert.Equal("map2", Application.loadedLevelName);
	}

	// Over 0.7 of the shots hit: 3 stars, over 0.5: 2, else 1; kept only if better.
	[Theory]
	[InlineData(6, 0, 2, 2)]
	[InlineData(5, 3, 1, 3)]
	public void StarsComeFromTheHitRateAndAreKeptIfBetter(int hits, int had, int shown, int kept)
	{
		// 6 hits of 10 is 0.6: two stars shown and kept over 0. 5 hits is 0.5, not over 0.5: one
		// star, and the 3 already held are kept.
		End(true, hits);
		GameR.modeManager.setStars(1, had);
		Scene.Frames(8);
		Assert.Equal(new[] { shown, kept }, new[] { Stars(), GameR.modeManager.getStars(1) });
	}

	[Fact]
	public void ResureIsBoughtInTheStoreAndRestoresBloodAndPlay()
	{
		End(false);
		P.deflevel = 2;
		GameObject gun = GameObject.FindGameObjectWithTag("Player");
		Tap("Resure");
		// Resure only opens the store; the game stays over until the item is paid.
		Assert.Equal("openPay resure", AndroidJavaObject.lastCall);
		Assert.True(GameR.gameManager.bGameOver && GameR.gameState == GameState.QGAMEOVER);
		GameR.purchase.PayItem("resure");
		// Blood becomes 100 plus the armour's power plus 15, the crystal 115; defence level 2 at
		// level 1 gives the 15.
		Assert.Equal(new[] { 100 + Armor.power + 15f, 115f }, new[] { P.blood, Z.crystalBlood }); // defense 2 at level 1
		Assert.True(!GameR.gameManager.bGameOver && GameR.gameState == GameState.GAMEPLAY);
		Scene.Frames(1.1f);
		Assert.Equal(Vector3.zero, QDT.qdt.resultLost.transform.localScale);
		// The old gun object is gone and a new one tagged Player exists.
		Assert.True(!gun && GameObject.FindGameObjectWithTag("Player") && !Over.qOver.activeSelf); // a new gun
	}

	[Fact]
	public void CancelOffersTheGiftWhichTheStorePaysThenPlaysAgain()
	{
		End(false);
		P.setMixedLevel(9);
		P.setMixedLevelProcess(0.75f);
		Tap("Cancel");
		Assert.True(Over.qOver.activeSelf && Over.lostObj.activeSelf && Over.gift.activeSelf);
		Assert.False(Over.winObj.activeSelf || Over.overItem.activeSelf);
		// 5 + 2 × 1.5 = 8 weighted kills, at level 9 needing 16, add 0.5; 0.75 + 0.5 = 1.25 gives
		// one level and 0.25 left.
		Assert.Equal(new[] { 10f, 0.25f }, new[] { P.mixedLevel, P.mixedLevelProcess }); // 8 of 16 kills: 0.5
		Tap("AgainBuyBottom");
		Assert.Equal("openPay supergift", AndroidJavaObject.lastCall);
		OverUI over = Over;
		// The paid supergift sets bGift2 and unlocks the m249; 2.1 s later map1 is loaded again
		// and this OverUI is destroyed.
		GameR.purchase.PayItem("supergift");
		Assert.True(P.bGift2 && GameR.weaponManager.GetWeapon((int)GUNS.m249).active);
		Scene.Frames(2.1f);
		Assert.True(Application.loadedLevelName == "map1" && !over);
	}

	[Fact]
	public void OnceTheGiftIsOwnedCancelOffersItemsAndBackGoesToTheMenu()
	{
		End(false);
		// With the gift owned, Cancel shows items instead of the gift.
		P.setGift2(true);
		Tap("Cancel");
		Assert.True(Over.overItem.activeSelf && !Over.gift.activeSelf);
		Tap("BackBottom");
		Scene.Frames(1);
		// Back loads "UI" and counts 1 in ydcount.
		Assert.True(Application.loadedLevelName == "UI" && GameR.gameManager.ydcount == 1);
	}
}
