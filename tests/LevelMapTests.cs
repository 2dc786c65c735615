/*
 * Tests Main's level map, where each page holds six level tiles. Load loads the menu with a Main
 * screen and gives every page under mapSprite six LevelN slots. It builds the gangster, zombie and
 * boss templates, gives each kill count a background, and adds a disabled TweenScale to the info
 * box. Tiles are found by path. Tile turns a level into page (level − 1) / 6 and slot (level − 1)
 * % 6 + 1. Btn, Star and Shown read a tile's button sprite, whether a star is visible and whether
 * a kill count is shown.
 */
using UnityEngine;
using Xunit;

// The level map (Main): pages of six level tiles cloned from the boss, gangster and zombie templates.
public class LevelMapTests
{
	static Main Load()
	{
		Main main = null;
		Menu.Load(() =>
		{
			main = Scene.Screen<Main>();
			foreach (Transform page in main.mapSprite)
				for (int j = 1; j <= 6; j++) Scene.Child<Transform>(page, "Level" + j);
			Template(main, main.L, "Gangster");
			Template(main, main.LZ, "Zombie");
			Template(main, main.LB, "Boss");
			Scene.Child<UISprite>(main.LB, "LevelBtn2");
			foreach (UILabel count in new[] { main.killGCount, main.killZCount, main.killBCount })
				count.transform.parent = Scene.Child<UISprite>(main.transform, count.name + "Bg").transform;
			main.inforObj.AddComponent<TweenScale>().enabled = false;
		});
		return main;
	}

	// A tile as the scene holds it; "Gangster" and "Zombie" stand for the art telling the templates apart.
	static void Template(Main main, Transform t, string mark)
	{
		Scene.Child<UILabel>(t, "LevelNum");
		// The level button calls LevelBtnResponse and carries the sprite whose name shows over,
		// lock or normal.
		Scene.Button("LevelBtn", main, "LevelBtnResponse", t).AddComponent<UISprite>();
		Scene.Child<UISprite>(t, mark);
		Transform trough = Scene.Child<Transform>(t, "StarTrough");
		foreach (string star in new[] { "StarLeft", "StarMid", "StarRight" }) Scene.Child<UISprite>(trough, star);
	}

	static Transform Tile(Main main, int level)
	{
		// Level 12 gives "1Map/Level6/L" and level 8 gives "1Map/Level2/L".
		return main.transform.FindChild((level - 1) / 6 + "Map/Level" + ((level - 1) % 6 + 1) + "/L");
	}

	static UISprite Btn(Main main, int level)
	{
		return Tile(main, level).FindChild("LevelBtn").GetComponent<UISprite>();
	}

	static bool Star(Main main, int level, string star)
	{
		// activeInHierarchy, so a star is hidden also when its trough is, as on a locked level.
		return Tile(main, level).FindChild("StarTrough/" + star).gameObject.activeInHierarchy;
	}

	static bool Shown(UILabel count)
	{
		return count.transform.parent.gameObject.activeSelf;
	}

	[Fact]
	public void TheMapLaysOutTheReachedLevelsWithStarsLocksAndTheSelectedLevelsInfo()
	{
		Game.Begin();
		GameR.modeManager.SetZombieModeLevel(8);
		GameR.modeManager.setStars(1, 3);
		GameR.modeManager.setStars(2, 2);
		GameR.modeManager.setStars(3, 1);
		BFAndZombieModeManager.curSelectLevel = 5;
		Main main = Load();
		Assert.True(main.levelUI.activeSelf);
		Assert.Equal(GameState.MAIN, GameR.gameState);
		Assert.False(BackG.bgScrpit.bgObj.gameObject.activeSelf);
		Assert.False(GiftUI.giftUIScript.giftUI.activeSelf);// the first start
		// Eight levels reached take a second page of six: 1Map exists, 2Map does not.
		Assert.NotNull(main.transform.FindChild("1Map"));
		Assert.Null(main.transform.FindChild("2Map"));
		// The templates alternate: level 6 is a boss, 4 a gangster and 5 a zombie.
		Assert.NotNull(Tile(main, 6).FindChild("Boss"));
		Assert.NotNull(Tile(main, 4).FindChild("Gangster"));
		Assert.NotNull(Tile(main, 5).FindChild("Zombie"));
		Assert.Equal("12", Tile(main, 12).FindChild("LevelNum").GetComponent<UILabel>().text);
		Assert.True(Star(main, 1, "StarRight"));
		Assert.True(Star(main, 2, "StarMid") && !Star(main, 2, "StarRight"));
		Assert.True(Star(main, 3, "StarLeft") && !Star(main, 3, "StarMid"));
		Assert.False(Star(main, 4, "StarLeft"));
		// The highest reached level, 8, shows MainOverLevel; the next one shows MainLockLevel.
		Assert.Equal("MainOverLevel", Btn(main, 8).spriteName);
		Assert.Equal("MainLockLevel", Btn(main, 9).spriteName);
		Assert.False(Tile(main, 9).FindChild("StarTrough").gameObject.activeSelf);
		Assert.Equal(Color.gray, Tile(main, 9).FindChild("LevelNum").GetComponent<UILabel>().color);
		Assert.NotEqual(Color.white, Tile(main, 12).FindChild("Boss").GetComponent<UISprite>().color);// a locked boss greyed
		// The selection marker is placed under level 5's button.
		Assert.Same(Btn(main, 5).transform, main.selected.parent);

		Scene.Frames(0.6f);
		Assert.Equal("5", main.level.text);
		Assert.Equal("邪恶监狱", main.mapName.text);
		Assert.Equal("15", main.map.spriteName);
		Assert.Equal("11", main.killZCount.text);
		// Level 5 counts only zombies: 11, and the other counts are hidden.
		Assert.False(Shown(main.killGCount) || Shown(main.killBCount));
	}

	[Fact]
	public void AnUnlockedLevelIsSelectedWithItsMapALockedOneIsNotAndBackGoesToTheMaps()
	{
		Game.Begin();
		GameR.modeManager.SetZombieModeLevel(8);
		BFAndZombieModeManager.curSelectLevel = 1;
		Main main = Load();
		// A locked level ignores the click: the selection stays on level 1.
		Scene.Click(Btn(main, 9).gameObject);
		Assert.Equal(1, BFAndZombieModeManager.curSelectLevel);
		Assert.Same(Btn(main, 1).transform, main.selected.parent);

		Scene.Click(Btn(main, 2).gameObject);
		Scene.Frames(0.6f);
		Assert.True(Shown(main.killGCount) && !Shown(main.killZCount));
		Scene.Click(Btn(main, 4).gameObject);
		Assert.Equal(4, BFAndZombieModeManager.curSelectLevel);
		// Selecting level 4 also makes map 4 the current map.
		Assert.Equal(4, GameR.mapManager.GetCurMapIndex());
		Assert.Same(Btn(main, 4).transform, main.selected.parent);
		Scene.Frames(0.6f);
		Assert.Equal("4", main.level.text);
		Assert.Equal("城市雪地", main.mapName.text);
		Assert.True(Shown(main.killGCount) && Shown(main.killZCount) && !Shown(main.killBCount));
		Assert.Equal("4", main.killGCount.text);

		Scene.Click(Scene.Button("BackSprite", main, "LevelBtnResponse"));
		Assert.False(main.levelUI.activeSelf);
		Assert.True(BackG.bgScrpit.bgObj.gameObject.activeSelf);
		Assert.True(MapUI.mapScript.mapUI.activeSelf);
		Assert.Equal(GameState.MAP, GameR.gameState);
		// Going back removes the cloned pages but keeps the selection marker.
		Assert.Null(main.transform.FindChild("0Map"));
		Assert.True(main.selected);
	}

	[Fact]
	public void FromTheSecondStartOnTheMapOpensTheGift()
	{
		Game.Begin();
		// Restart starts the game again on the saved prefs, so the map counts as a second start
		// and opens the gift.
		Game.Restart();
		GameR.modeManager.SetZombieModeLevel(6);
		Main main = Load();
		Assert.True(GiftUI.giftUIScript.giftUI.activeSelf);
		Assert.Equal(GameState.GIFT, GameR.gameState);
		// Six levels fit on one page.
		Assert.NotNull(main.transform.FindChild("0Map"));// six levels: one page
		Assert.Null(main.transform.FindChild("1Map"));
	}
}
