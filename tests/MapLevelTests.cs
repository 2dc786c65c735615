/*
 * Tests the map screen, the zombie mode's level list and the level info. The screens are built by
 * Menu.Load and driven through CommonUI's BeginButtom and their own named buttons. The constructor
 * sets MapUI's private static mapIndex back to 1 through reflection. Level finds a level's slot in
 * LevelUI's grid at page (level − 1) / 7, slot (level − 1) % 7 + 1. ClickLevel taps that slot's
 * LevelSprite, Page checks a page exists and Star reads whether a star is visible. Each test sets
 * the zombie level and stars, then checks sprites, lock texts, game state and the chosen map and
 * level.
 */
using UnityEngine;
using Xunit;

// The maps, the zombie mode's level list and the level info.
public class MapLevelTests
{
	// The map screen remembers the last map looked at in a static, as long as the program runs: each test starts it anew.
	public MapLevelTests()
	{
		// xUnit makes a new instance for each test, so this runs before every test.
		typeof(MapUI).GetField("mapIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 1);
	}

	// The common bar's BeginButtom, which walks recommended equipment → maps → level list → level info.
	static void Begin()
	{
		Scene.Click("BeginButtom", CommonUI.commonUIScript, "CommonBtnResponse");
	}

	static Transform Level(int level)
	{
		// Level 9 gives "1MapSprite/Level2" and level 14 gives "1MapSprite/Level7".
		return LevelUI.levelUIScript.uiGrid.transform.FindChild((level - 1) / 7 + "MapSprite/Level" + ((level - 1) % 7 + 1));
	}

	static void ClickLevel(int level)
	{
		Scene.Click(Level(level).FindChild("LevelSprite").gameObject);
	}

	static bool Page(int page)
	{
		return LevelUI.levelUIScript.uiGrid.transform.FindChild(page + "MapSprite") != null;
	}

	static bool Star(int level, string star)
	{
		return Level(level).FindChild("StarTrough/" + star).gameObject.activeInHierarchy;
	}

	[Fact]
	public void TheMapsShowEachMapLockedOnesWithTheirUnlockTextAndUnlockAllOnlyWhenPaid()
	{
		Game.Begin();
		// In elite mode, BeginButtom on the map screen starts the game rather than opening the
		// level list.
		GameR.modeManager.setCurMode(GameMode.EliteMode);
		Menu.Load();
		MapUI maps = MapUI.mapScript;
		GameObject lockBox = maps.unLockDesc.transform.parent.gameObject;
		// With recommended equipment showing, BeginButtom moves on to the maps.
		RecommandEquiped.recommandEquipedScript.ShowRecommandEquiped(true);
		Begin();
		Assert.True(maps.mapUI.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);
		// Two seconds let the shown map turn to its new picture.
		Scene.Frames(2);
		Assert.Equal("map1", maps.map.spriteName);
		Assert.Equal(1f, maps.map.fillAmount);
		Assert.False(lockBox.activeSelf);
		Assert.False(maps.unlockOneMap.activeSelf);
		Assert.True(maps.unlockAllMap.activeSelf);

		// Map 3 is locked at the start; its text says zombie level 20 unlocks it.
		Scene.Click("3Map", maps, "MapBtnResponse");
		Scene.Frames(2);
		Assert.Equal("map3", maps.map.spriteName);
		Assert.True(lockBox.activeSelf);
		Assert.Equal("僵尸模式过20关自动解锁该场景", maps.unLockDesc.text);
		Assert.True(maps.unlockOneMap.activeSelf);

		// Unlock all only opens the store: map index 2 stays locked and map 1 stays the one
		// played.
		Scene.Click("UnlockAllMaps", maps, "MapBtnResponse");
		Scene.Frames(1);
		Assert.False(GameR.mapManager.GetMapByIndex(2).active);
		Assert.True(maps.unlockOneMap.activeSelf);
		Assert.Equal(1, GameR.mapManager.curMapIndex);

		// paid, as the Java side would answer
		GameR.purchase.PayItem("" + PAYITEM.biggift);
		for (int i = 0; i < 5; i++) Assert.True(GameR.mapManager.GetMapByIndex(i).active);
		Assert.False(lockBox.activeSelf);
		Assert.False(maps.unlockOneMap.activeSelf);
		Assert.False(maps.unlockAllMap.activeSelf);
		Assert.Equal(3, GameR.mapManager.curMapIndex);

		Scene.Click("BackBtn", maps, "MapBtnResponse");
		Assert.False(maps.mapUI.activeSelf);
		Assert.True(RecommandEquiped.recommandEquipedScript.recommandEquipedObj.activeSelf);
		Assert.Equal(GameState.RECOMMANDEQUIPED, GameR.gameState);

		// The map screen reopens on map 3, kept in the static mapIndex.
		Begin();// back on the last map looked at
		Scene.Frames(2);
		Assert.Equal("map3", maps.map.spriteName);
		Assert.Equal(3, GameR.mapManager.curMapIndex);
		Begin();// other modes: StartGame
		Assert.True(UpgradeTjUI.upgradeTjUIScript.upgradeTjUI.activeSelf);
		Assert.Equal(GameState.UPGRADETJ, GameR.gameState);
	}

	[Fact]
	public void AMapUnlocksAtItsLevelALockedMapIsNotPlayedAndAClickWhileTheMapTurnsIsIgnored()
	{
		Game.Begin();
		GameR.modeManager.setCurMode(GameMode.EliteMode);
		// At zombie level 10 the unlock-all button is hidden, map 2 is open and map 3 is still
		// locked.
		GameR.modeManager.SetZombieModeLevel(10);
		Menu.Load();
		MapUI maps = MapUI.mapScript;
		maps.ShowMap(true);
		Scene.Frames(2);
		Assert.False(maps.unlockAllMap.activeSelf);

		Scene.Click("2Map", maps, "MapBtnResponse");
		// A click while the map is still turning is dropped: map 2 stays shown.
		Scene.Click("4Map", maps, "MapBtnResponse");
		Scene.Frames(2);
		Assert.Equal("map2", maps.map.spriteName);
		Assert.False(maps.unlockOneMap.activeSelf);
		Assert.Equal(2, GameR.mapManager.curMapIndex);

		Scene.Click("3Map", maps, "MapBtnResponse");
		Scene.Frames(2);
		Assert.Equal("map3", maps.map.spriteName);
		Assert.True(maps.unlockOneMap.activeSelf);
		// Viewing a locked map leaves map 2 as the one played.
		Assert.Equal(2, GameR.mapManager.curMapIndex);

		maps.ShowMap(false);
		// Reopened on the locked map 3, map 1 becomes the one played.
		maps.ShowMap(true);// back on the locked map: map 1 is played
		Scene.Frames(2);
		Assert.Equal("map3", maps.map.spriteName);
		Assert.True(maps.unlockOneMap.activeSelf);
		Assert.Equal(1, GameR.mapManager.curMapIndex);
	}

	[Fact]
	public void TheLevelListShowsPagesOfSevenLevelsWithStarsLocksAndOpensAnUnlockedLevel()
	{
		Game.Begin();
		// Nine levels take two pages of seven, 14 slots in all.
		GameR.modeManager.SetZombieModeLevel(9);
		GameR.modeManager.setStars(1, 3);
		GameR.modeManager.setStars(2, 2);
		GameR.modeManager.setStars(3, 1);
		Menu.Load();
		LevelUI levels = LevelUI.levelUIScript;
		MapUI.mapScript.ShowMap(true);
		// Outside elite mode, BeginButtom on the maps opens the level list.
		Begin();
		Assert.False(MapUI.mapScript.mapUI.activeSelf);
		Assert.True(levels.levelUI.activeSelf);
		Assert.Equal(GameState.LEVEL, GameR.gameState);
		Assert.True(Page(1) && !Page(2));
		Assert.Equal("9", Level(9).FindChild("LevelNum").GetComponent<UILabel>().text);
		Assert.True(Star(1, "StarLeft") && Star(1, "StarMid") && Star(1, "StarRight"));
		Assert.True(Star(2, "StarMid") && !Star(2, "StarRight"));
		Assert.True(Star(3, "StarLeft") && !Star(3, "StarMid"));
		Assert.False(Star(4, "StarLeft"));
		// The selected level shows the "NULL" sprite, with the marker over it.
		Assert.Equal("NULL", Level(1).FindChild("LevelSprite").GetComponent<UISprite>().spriteName);// selected
		Assert.Equal("LevelNormal", Level(9).FindChild("LevelSprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("LevelLock", Level(10).FindChild("LevelSprite").GetComponent<UISprite>().spriteName);
		Assert.False(Level(10).FindChild("StarTrough").gameObject.activeSelf);

		// A locked level ignores the click: the selection, the info box and the state are
		// unchanged.
		ClickLevel(10);
		Assert.Equal(1, BFAndZombieModeManager.curSelectLevel);
		Assert.False(LevelInfoUI.levelInfoUIScript.levelSelectedUI.activeSelf);
		Assert.Equal(GameState.LEVEL, GameR.gameState);

		ClickLevel(9);
		Assert.Equal(9, BFAndZombieModeManager.curSelectLevel);
		Assert.Equal("LevelNormal", Level(1).FindChild("LevelSprite").GetComponent<UISprite>().spriteName);
		Assert.Same(Level(9).FindChild("LevelSprite"), levels.selected.parent);
		Assert.True(LevelInfoUI.levelInfoUIScript.levelSelectedUI.activeSelf);
		Assert.Equal(GameState.LEVELSELECT, GameR.gameState);
		Assert.Equal("中东战场", LevelInfoUI.levelInfoUIScript.title.text);

		Scene.Click("BackSprite", levels, "LevelBtnResponse");
		Assert.False(levels.levelUI.activeSelf);
		Assert.True(MapUI.mapScript.mapUI.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);
		// Going back removes the pages but keeps the selection marker.
		Assert.False(Page(0));
		Assert.True(levels.selected);
	}

	[Fact]
	public void TheLevelListHasAPageForEachSevenLevelsAndShowsItAgainWithoutTheOldPages()
	{
		Game.Begin();
		GameR.modeManager.SetZombieModeLevel(7);
		Menu.Load();
		LevelUI levels = LevelUI.levelUIScript;
		levels.ShowLevel(true);
		// Seven levels fit on one page; an eighth adds a second.
		Assert.True(Page(0) && !Page(1));
		Assert.Equal("LevelNormal", Level(7).FindChild("LevelSprite").GetComponent<UISprite>().spriteName);

		GameR.modeManager.SetZombieModeLevel(8);
		levels.ShowLevel(true);
		Assert.True(Page(1) && !Page(2));
		// Showing the list again replaces the old pages, leaving the template and the two new
		// pages.
		Assert.Equal(3, levels.uiGrid.transform.childCount);// the template and two new pages
		Assert.Equal("LevelLock", Level(14).FindChild("LevelSprite").GetComponent<UISprite>().spriteName);
		Assert.True(levels.selected);
	}

	[Fact]
	public void TheLevelInfoShowsTheTasksAndTheMapOfTheLevelAndStartsOrCloses()
	{
		Game.Begin();
		GameR.modeManager.SetZombieModeLevel(12);
		Menu.Load();
		LevelInfoUI info = LevelInfoUI.levelInfoUIScript;
		LevelUI.levelUIScript.ShowLevel(true);
		// From the level list, BeginButtom opens the info box for the highest level reached, 12.
		Begin();// the highest level
		Assert.Equal(12, BFAndZombieModeManager.curSelectLevel);
		Assert.True(info.levelSelectedUI.activeSelf);
		Assert.Equal(GameState.LEVELSELECT, GameR.gameState);
		Assert.Equal("击杀僵尸:18(个)", info.task1.text);
		Assert.Equal("击杀中等Boss:1(个)", info.task2.text);
		Assert.Equal("击杀终极Boss:2(个)", info.task3.text);
		Assert.Equal("现代都市", info.title.text);

		Scene.Click("Close", info, "LevelSelectedBtnResponse");
		Assert.False(info.levelSelectedUI.activeSelf);
		Assert.True(LevelUI.levelUIScript.levelUI.activeSelf);
		Assert.Equal(GameState.LEVEL, GameR.gameState);

		// Level 12 is selected again after Close; Start then moves on to the upgrade screen.
		ClickLevel(12);
		Scene.Click("Start", info, "LevelSelectedBtnResponse");
		Assert.False(info.levelSelectedUI.activeSelf);
		Assert.True(UpgradeTjUI.upgradeTjUIScript.upgradeTjUI.activeSelf);
		Assert.Equal(GameState.UPGRADETJ, GameR.gameState);
	}
}
