/*
 * Tests the menu's first screens by clicking their buttons and checking which screen objects are
 * active, the game state and the mode manager's values. Each test starts from Game.Begin and
 * Menu.Load, and the screens are then reached through their static script fields. ModeUI.bGift and
 * the player's coins or level are set between Begin and Load, or before Mode(), because the loaded
 * screens act on them. The tests follow two routes: from the mode screen through the gift or tab
 * pages to the level information, and back to the mode screen through SwitchMode.
 */
using UnityEngine;
using Xunit;

// The menu's first screens: mode, enemy settings, common bar, tab bar.
public class MenuTests
{
	/// <summary>
	/// This helper leaves ModeUI.bGift as it is, so tests that depend on the gift set it before
	/// calling.
	/// </summary>
	static ModeUI Mode()
	{
		Game.Begin();
		Menu.Load();
		return ModeUI.modeUIScript;
	}

	[Fact]
	public void TheModeScreenPicksAModeAndBeginsOnTheWeaponPage()
	{
		Game.Begin();
		// The flag is set after Begin and before Load, so the loaded mode screen sees it.
		ModeUI.bGift = true;
		Menu.Load();
		ModeUI mode = ModeUI.modeUIScript;
		Assert.True(mode.modeUI.activeSelf);
		Assert.Equal(GameState.MODE, GameR.gameState); // as it was before the menu loaded
		// Zombie mode is selected when the menu opens.
		Assert.True(mode.selecteds[(int)GameMode.ZombieMode].activeSelf);

		Scene.Click("elitebtn", mode, "ModeBtnResponse");
		Assert.Equal(GameMode.EliteMode, GameR.modeManager.curMode);
		Assert.True(mode.selecteds[(int)GameMode.EliteMode].activeSelf);
		Assert.False(mode.selecteds[(int)GameMode.ZombieMode].activeSelf);

		// With bGift set, Begin closes the mode screen, opens the weapon page and the gift on top
		// of it with state GIFT, and clears the flag so the gift opens once.
		Scene.Click("BeginButtom", mode, "ModeBtnResponse");
		Assert.False(mode.modeUI.activeSelf);
		Assert.Equal(GameState.GIFT, GameR.gameState);
		Assert.True(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.Equal("生存模式", CommonUI.commonUIScript.mode.text);
		Assert.True(GiftUI.giftUIScript.giftUI.activeSelf);
		Assert.False(ModeUI.bGift);
	}

	[Fact]
	public void TheModeScreenOpensTheGiftOnlyTheFirstTimeAndStaysHiddenOutsideTheModeState()
	{
		ModeUI.bGift = false;
		ModeUI mode = Mode();
		Scene.Click("zombiebtn", mode, "ModeBtnResponse");
		Assert.Equal(GameMode.ZombieMode, GameR.modeManager.curMode);
		Assert.True(mode.selecteds[(int)GameMode.ZombieMode].activeSelf);
		Scene.Click("BeginButtom", mode, "ModeBtnResponse");
		Assert.Equal(GameState.WEAPON, GameR.gameState);
		Assert.False(GiftUI.giftUIScript.giftUI.activeSelf);

		// A fresh load with the state at MAP leaves the mode screen hidden, so it opens only when
		// loading in the MODE state.
		Game.Begin();
		GameR.gameState = GameState.MAP;
		Menu.Load();
		Assert.False(ModeUI.modeUIScript.modeUI.activeSelf);
	}

	[Fact]
	public void TheEnemySettingsCountAndStoreTheEnemiesAndTheAi()
	{
		ModeUI mode = Mode();
		GCountAndAiUI set = GCountAndAiUI.gCountAndAiUI;
		GameState before = GameR.gameState;
		Scene.Click("competivebtn", mode, "ModeBtnResponse");
		Assert.Equal(GameMode.CompetitiveMode, GameR.modeManager.curMode);
		Assert.True(mode.selecteds[(int)GameMode.CompetitiveMode].activeSelf);
		Assert.True(set.settingGCAIUI.activeSelf);
		Assert.Equal(GameState.QAICOUNTSETTING, GameR.gameState);
		// The enemy count starts at 2.
		Assert.Equal("2", set.eCount.text);

		// Reduce at 2 leaves 2, the lowest count. Then Add, Add, Reduce goes 2, 3, 4, 3.
		Scene.Click("Reduce", set, "ResponseShowQAiCountSettingBtn");
		Assert.Equal("2", set.eCount.text);
		Scene.Click("Add", set, "ResponseShowQAiCountSettingBtn");
		Scene.Click("Add", set, "ResponseShowQAiCountSettingBtn");
		Scene.Click("Reduce", set, "ResponseShowQAiCountSettingBtn");
		Assert.Equal("3", set.eCount.text);
		// The AI value is the slider times 100, so 0.5 is stored as 50 on OK.
		set.eAiSlider.value = 0.5f;
		Scene.Click("OK", set, "ResponseShowQAiCountSettingBtn");
		Assert.Equal(3, GameR.modeManager.GetEnemyCount());
		Assert.Equal(50, GameR.modeManager.GetEnemeyAI());
		Assert.False(set.settingGCAIUI.activeSelf);
		// OK restores the state held before the settings opened and leaves the mode screen
		// showing.
		Assert.Equal(before, GameR.gameState);
		Assert.True(mode.modeUI.activeSelf);
	}

	[Fact]
	public void TheEnemySettingsStartGoesOnToTheTabBar()
	{
		ModeUI.bGift = false;
		ModeUI mode = Mode();
		GCountAndAiUI set = GCountAndAiUI.gCountAndAiUI;
		Scene.Click("competivebtn", mode, "ModeBtnResponse");
		// One Add takes the count from 2 to 3, and the 0.8 slider gives AI 80. Start, unlike OK,
		// closes the mode screen too and opens the tab bar on the weapon page.
		Scene.Click("Add", set, "ResponseShowQAiCountSettingBtn");
		set.eAiSlider.value = 0.8f;
		Scene.Click("Start", set, "ResponseShowQAiCountSettingBtn");
		Assert.Equal(3, GameR.modeManager.GetEnemyCount());
		Assert.Equal(80, GameR.modeManager.GetEnemeyAI());
		Assert.False(set.settingGCAIUI.activeSelf);
		Assert.False(mode.modeUI.activeSelf);
		Assert.True(AESWComm.aeswComm.aeswCommObj.activeSelf);
		Assert.True(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);
		Assert.Equal("竞技模式", CommonUI.commonUIScript.mode.text);
		Assert.Equal("competive", CommonUI.commonUIScript.modeSprite.spriteName);
	}

	[Fact]
	public void TheCommonBarShowsTheCoinsAndTheModeAndOpensTheShops()
	{
		Game.Begin();
		// Coins are set before Load so the common bar shows them when it is built.
		PlayerRManager.player.setCoins(1234);
		Menu.Load();
		CommonUI common = CommonUI.commonUIScript;
		Assert.Equal("1234", common.coins.text);
		Assert.Equal("僵尸模式", common.mode.text);
		Assert.Equal("zombie 1", common.modeSprite.spriteName);

		// Each button opens its own screen and sets its state. The clicks follow one another with
		// nothing closed in between.
		Scene.Click("CoinsBtn", common, "CommonBtnResponse");
		Assert.True(Gold.goldScript.goldObj.gameObject.activeSelf);
		Assert.Equal(GameState.GOLD, GameR.gameState);
		Scene.Click("LiBao", common, "CommonBtnResponse");
		Assert.True(GiftUI.giftUIScript.giftUI.activeSelf);
		Assert.Equal(GameState.GIFT, GameR.gameState);
		Scene.Click("NewPLiBao", common, "CommonBtnResponse");
		Assert.True(NewPGiftUI.newpGiftUIScript.newpGiftUI.activeSelf);
		Assert.Equal(GameState.NEWPGIFT, GameR.gameState);
	}

	[Fact]
	public void SwitchModeGoesBackToTheModeScreenFromTheTabPagesMapRecommendedAndLevelPages()
	{
		ModeUI mode = Mode();
		CommonUI common = CommonUI.commonUIScript;
		// Opening the tab bar also opens the weapon page, which SwitchMode then closes.
		AESWComm.aeswComm.ShowAESWComm(true);
		Scene.Click("SwitchMode", common, "CommonBtnResponse");
		Assert.False(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.True(mode.modeUI.activeSelf);
		Assert.Equal(GameState.MODE, GameR.gameState);

		RecommandEquiped.recommandEquipedScript.ShowRecommandEquiped(true);
		Scene.Click("SwitchMode", common, "CommonBtnResponse");
		Assert.False(RecommandEquiped.recommandEquipedScript.recommandEquipedObj.activeSelf);
		Assert.Equal(GameState.MODE, GameR.gameState);

		MapUI.mapScript.ShowMap(true);
		Scene.Click("SwitchMode", common, "CommonBtnResponse");
		Assert.False(MapUI.mapScript.mapUI.activeSelf);
		Assert.Equal(GameState.MODE, GameR.gameState);

		AESWComm.aeswComm.ShowAESWComm(true);
		// The shop page is opened by the tab's button name, as a click would.
		AESWComm.aeswComm.ShowCommBtn("2Shop");
		Scene.Click("SwitchMode", common, "CommonBtnResponse");
		Assert.False(ShopUI.shopUIScript.shopObj.activeSelf);
		Assert.Equal(GameState.MODE, GameR.gameState);

		LevelUI.levelUIScript.ShowLevel(true);
		Scene.Click("SwitchMode", common, "CommonBtnResponse");
		Assert.False(LevelUI.levelUIScript.levelUI.activeSelf);
		Assert.True(mode.modeUI.activeSelf);
	}

	[Fact]
	public void BeginWalksFromTheTabPageToTheLevelListAndTheHighestLevelsInfo()
	{
		ModeUI.bGift = false;
		Game.Begin();
		// Zombie level 5 is set before load. The level list starts its selection at 1, and Begin
		// on it moves the selection to 5.
		GameR.modeManager.SetZombieModeLevel(5);
		Menu.Load();
		CommonUI common = CommonUI.commonUIScript;
		Scene.Click("BeginButtom", ModeUI.modeUIScript, "ModeBtnResponse");
		// After the mode screen's Begin, each Begin on the common bar moves one step: WEAPON,
		// RECOMMANDEQUIPED, MAP, LEVEL, then LEVELSELECT.
		Scene.Click("BeginButtom", common, "CommonBtnResponse");
		Assert.False(AESWComm.aeswComm.aeswCommObj.activeSelf);
		Assert.False(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.True(RecommandEquiped.recommandEquipedScript.recommandEquipedObj.activeSelf);
		Assert.Equal(GameState.RECOMMANDEQUIPED, GameR.gameState);

		Scene.Click("BeginButtom", common, "CommonBtnResponse");
		Assert.False(RecommandEquiped.recommandEquipedScript.recommandEquipedObj.activeSelf);
		Assert.True(MapUI.mapScript.mapUI.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);

		Scene.Click("BeginButtom", common, "CommonBtnResponse");
		Assert.False(MapUI.mapScript.mapUI.activeSelf);
		Assert.True(LevelUI.levelUIScript.levelUI.activeSelf);
		Assert.Equal(GameState.LEVEL, GameR.gameState);

		Assert.Equal(1, BFAndZombieModeManager.curSelectLevel);
		Scene.Click("BeginButtom", common, "CommonBtnResponse");
		Assert.Equal(5, BFAndZombieModeManager.curSelectLevel);
		Assert.True(LevelInfoUI.levelInfoUIScript.levelSelectedUI.activeSelf);
		Assert.Equal(GameState.LEVELSELECT, GameR.gameState);
	}

	[Fact]
	public void BeginFromTheMapOpensTheUpgradeTipOutsideZombieMode()
	{
		ModeUI.bGift = false;
		ModeUI mode = Mode();
		Scene.Click("elitebtn", mode, "ModeBtnResponse");
		Scene.Click("BeginButtom", mode, "ModeBtnResponse");
		MapUI.mapScript.ShowMap(true);
		// In elite mode, Begin on the map keeps the map open and shows the upgrade tip above it.
		Scene.Click("BeginButtom", CommonUI.commonUIScript, "CommonBtnResponse");
		Assert.True(MapUI.mapScript.mapUI.activeSelf);
		Assert.True(UpgradeTjUI.upgradeTjUIScript.upgradeTjUI.activeSelf);
		Assert.Equal(GameState.UPGRADETJ, GameR.gameState);
	}

	[Fact]
	public void TheTabBarOpensEachPageFromItsButtons()
	{
		Mode();
		AESWComm tabs = AESWComm.aeswComm;
		tabs.ShowAESWComm(true);
		// Each tab shows its page, hides the page opened before it and sets the matching state.
		Scene.Click("3Nature", tabs, "AESWCommResponse");
		Assert.True(AttributeUI.attributeUIScript.attributeObj.activeSelf);
		Assert.False(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.Equal(GameState.Attribute, GameR.gameState);
		Scene.Click("1Equip", tabs, "AESWCommResponse");
		Assert.True(EquipUI.equipUIScript.equipObj.activeSelf);
		Assert.False(AttributeUI.attributeUIScript.attributeObj.activeSelf);
		Assert.Equal(GameState.EQUIP, GameR.gameState);
		Scene.Click("2Shop", tabs, "AESWCommResponse");
		Assert.True(ShopUI.shopUIScript.shopObj.activeSelf);
		Assert.False(EquipUI.equipUIScript.equipObj.activeSelf);
		Assert.Equal(GameState.SHOP2, GameR.gameState);
		Scene.Click("0Weapon", tabs, "AESWCommResponse");
		Assert.True(WeaponUI.weaponUIScript.weaponObj.activeSelf);
		Assert.False(ShopUI.shopUIScript.shopObj.activeSelf);
		Assert.Equal(GameState.WEAPON, GameR.gameState);
	}
}
