/*
 * Covers the rank, settings and service screens, SettingR's saved values and the aim slider of
 * play, each built in its own scene through Menu.Load or Scene.Load. Buttons are made by
 * Scene.Button with the screen's handler and tapped with Scene.Click. Screens opened over the
 * cover put GameR.gameState back to the state before them on close. Game.Restart then shows what
 * was saved, read through PlayerPrefs and SettingR.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

// Rank, settings, service, the saved settings and the aim slider of play.
public class SettingsTests
{
	[Fact]
	public void TheRankShowsOverTheBackgroundAndTitle1SwitchesTheLists()
	{
		Game.Begin();
		Rank rank = null;
		Menu.Load(() => { rank = Scene.Screen<Rank>(); rank.tweens = new UITweener[] { Scene.Child<TweenScale>(rank.rankObj, "Panel") }; });
		TweenScale tween = (TweenScale)rank.tweens[0];
		// From zero scale the panel grows to one over about a second once shown.
		tween.from = Vector3.zero;
		Assert.False(rank.rankObj.gameObject.activeSelf);
		BackG.bgScrpit.ShowBG(false);

		rank.ShowRank(true);
		Assert.True(rank.rankObj.gameObject.activeSelf);
		Assert.True(BackG.bgScrpit.bgObj.gameObject.activeSelf);
		Assert.Equal(GameState.RANK, GameR.gameState);
		Assert.Equal(Vector3.zero, tween.transform.localScale);
		Scene.Frames(1.1f);
		Assert.Equal(Vector3.one, tween.transform.localScale);

		// Each tap on Title1 flips which list button is shown: the first shows the country one,
		// the second the friend one.
		Scene.Click(Scene.Button("Title1", rank, "RankResponse"));
		Assert.True(rank.countryButton.activeSelf);
		Assert.False(rank.freindButton.activeSelf);
		Scene.Click(Scene.Button("Title1", rank, "RankResponse"));
		Assert.False(rank.countryButton.activeSelf);
		Assert.True(rank.freindButton.activeSelf);
	}

	[Fact]
	public void TheSettingsShowAndSaveTheSensitivityAndSwitchTheSound()
	{
		Game.Begin();
		GameR.bSound = true;
		GameR.sensitivityValue = 0.35f;
		Set set = null;
		TweenPosition knob = null;
		// The knob tweens to x 60; the test expects 0 with sound on and 60 with it off.
		Menu.Load(() => { set = Scene.Screen<Set>(); set.tween = knob = Scene.Child<TweenPosition>(set.setObj, "MusicKnob"); knob.to = new Vector3(60, 0, 0); });
		GameR.SetGameState(GameState.MAIN);
		GameObject music = Scene.Button("MusicBottom", set, "SetResponse"), close = Scene.Button("XSprite", set, "SetResponse");

		set.ShowSet(true);
		Assert.True(set.setObj.gameObject.activeSelf);
		Assert.True(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.SET, GameR.gameState);
		// The slider shows the sensitivity less 0.1: 0.35 reads 0.25.
		Assert.Equal(0.25f, set.sensitivity.value, 4);
		Scene.Frames(1.1f);
		Assert.Equal(0f, knob.transform.localPosition.x);

		Scene.Click(music);
		Assert.False(GameR.bSound);
		Scene.Frames(1.1f);
		Assert.Equal(60f, knob.transform.localPosition.x);

		set.sensitivity.value = 0.6f;
		Scene.Click(close);
		Assert.False(set.setObj.gameObject.activeSelf);
		Assert.False(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.MAIN, GameR.gameState);
		// Closing saves the slider plus 0.1: 0.6 becomes 0.7.
		Assert.Equal(0.7f, GameR.sensitivityValue, 4);
		// With sound off, no source under the sound resources is playing.
		Assert.DoesNotContain(GameR.gameSoundRes.GetComponentsInChildren<AudioSource>(), a => a.isPlaying);

		Game.Restart();
		Assert.Equal(0.7f, PlayerPrefs.GetFloat(GameR.sensitivityStr, 0), 4);
		set.ShowSet(true);
		// After restart the saved 0.7 shows as 0.6 again, and the knob sits at 60 for sound off.
		Assert.Equal(0.6f, set.sensitivity.value, 4);
		Scene.Frames(1.1f);
		Assert.Equal(60f, knob.transform.localPosition.x);
		Scene.Click(music);
		Assert.True(GameR.bSound);
		Assert.Contains(GameR.gameSoundRes.GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
		Scene.Frames(1.1f);
		Assert.Equal(0f, knob.transform.localPosition.x);
	}

	[Fact]
	public void TheServiceOpensOverTheCoverAndClosesBackToTheScreenBefore()
	{
		Game.Begin();
		Kefu kefu = null;
		Menu.Load(() => { kefu = Scene.Screen<Kefu>(); });
		// MAIN is the state before opening, the one closing returns to.
		GameR.SetGameState(GameState.MAIN);
		kefu.ShowKefu(true);
		Assert.True(kefu.kefuObj.gameObject.activeSelf);
		Assert.True(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.KEFU, GameR.gameState);
		Scene.Click(Scene.Button("XSprite", kefu, "KefuResponse"));
		Assert.False(kefu.kefuObj.gameObject.activeSelf);
		Assert.False(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.MAIN, GameR.gameState);
	}

	[Fact]
	public void SettingRStartsOnSoundAndDefaultSensitivityAndRestoresWhatItSaved()
	{
		Game.Begin();
		SettingR s = new SettingR();
		s.initSetting();
		Assert.True(s.isSound());
		// A new SettingR with nothing saved starts with sound on and 0.35.
		Assert.Equal(0.35f, s.getSensitivityValue());
		s.setSound(false);
		s.setSensitivityValue(0.6f);
		// saveSetting keeps both values across Game.Restart.
		s.saveSetting();

		Game.Restart();
		s = new SettingR();
		s.initSetting();
		Assert.False(s.isSound());
		Assert.Equal(0.6f, s.getSensitivityValue());
	}

	[Fact]
	public void InPlayMovingTheAimSliderTurnsTheThumbAndMovesItOnItsArc()
	{
		Game.Begin();
		// In PAUSE, changes to the slider's value leave the thumb where it is.
		GameR.SetGameState(GameState.PAUSE);
		AmiSlider ami = null;
		Scene.Load("map1", () =>
		{
			ami = Scene.Screen<AmiSlider>();
			ami.slider.value = 0.5f;
			ami.thumb.localPosition = new Vector3(0, 100, 0);
			ami.slider.gameObject.AddComponent<AmiSliderButton>();
		});
		Assert.Equal(0f, ami.thumb.localEulerAngles.z, 3);

		ami.slider.value = 0.75f;
		Scene.Frames(0.1f);
		Assert.Equal(0f, ami.thumb.localEulerAngles.z, 3);
		Assert.Equal(0f, ami.thumb.localPosition.x);

		// Only in GAMEPLAY with the slider pressed does the thumb follow: at 0.75 it turns 10
		// degrees and moves sideways while its y stays at 100.
		GameR.SetGameState(GameState.GAMEPLAY);
		ami.slider.gameObject.SendMessage("OnPress", true);
		Assert.True(AmiSliderButton.bAmiSlider);
		Scene.Frames(0.1f);
		Assert.Equal(10f, ami.thumb.localEulerAngles.z, 3);
		Assert.Equal(22.007f, ami.thumb.localPosition.x, 3);
		Assert.Equal(100f, ami.thumb.localPosition.y);
		ami.slider.gameObject.SendMessage("OnPress", false);
		// Release clears the static pressed flag.
		Assert.False(AmiSliderButton.bAmiSlider);
	}
}
