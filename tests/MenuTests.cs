using UnityEngine;
using Xunit;

// The menu's first screens: mode, enemy settings, common bar, tab bar.
public class MenuTests
{
	[Fact]
	public void TheModeScreenPicksAModeAndBeginsOnTheWeaponPage()
	{
		Game.Begin();
		ModeUI.bGift = true;
		Menu.Load();
		ModeUI mode = ModeUI.modeUIScript;
		Assert.True(mode.modeUI.activeSelf);
		Assert.True(mode.selecteds[(int)GameMode.ZombieMode].activeSelf);

		Scene.Click(Scene.Button("elitebtn", mode, "ModeBtnResponse"));
		Assert.Equal(GameMode.EliteMode, GameR.modeManager.curMode);
		Assert.True(mode.selecteds[(int)GameMode.EliteMode].activeSelf);
		Assert.False(mode.selecteds[(int)GameMode.ZombieMode].activeSelf);

		Scene.Click(Scene.Button("BeginButtom", mode, "ModeBtnResponse"));
		Assert.False(mode.modeUI.activeSelf);
		Assert.Equal(GameState.GIFT, GameR.gameState);
		Assert.True(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.Equal("生存模式", CommonUI.commonUIScript.mode.text);
		Assert.True(GiftUI.giftUIScript.giftUI.activeSelf);
		Assert.False(ModeUI.bGift);
	}
}
