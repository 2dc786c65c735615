using System;
using UnityEngine;

// The "UI" scene: every menu screen, its fields filled as Scene.Screen fills them, plus the children the screens
// look up by name in their templates.
static class Menu
{
	public static void Load(Action extra = null)
	{
		Scene.Load("UI", () =>
		{
			Scene.Screen<Cover>();
			Scene.Screen<BackG>();
			Scene.Screen<ModeUI>();
			Scene.Screen<GCountAndAiUI>();
			Scene.Screen<CommonUI>();
			Scene.Screen<AESWComm>();
			WeaponUI weapons = Scene.Screen<WeaponUI>();
			Scene.Child<UISprite>(weapons.weapon, "GunSprite");
			weapons.weapon.gameObject.AddComponent<UISprite>();
			weapons.weapon.gameObject.SetActive(false);
			weapons.wpParent.gameObject.SetActive(true);
			Scene.Screen<EquipUI>();
			Scene.Screen<ShopUI>();
			Scene.Screen<AttributeUI>();
			Scene.Screen<UpgradeUI>();
			Scene.Screen<RecommandEquiped>();
			MapUI maps = Scene.Screen<MapUI>();
			maps.unLockDesc.transform.parent = Scene.Child<Transform>(maps.mapUI.transform, "UnLockBg");
			LevelUI levels = Scene.Screen<LevelUI>();
			levels.mapSprite.parent = levels.uiGrid.transform;
			for (int j = 1; j <= 7; j++)
			{
				Transform level = Scene.Child<Transform>(levels.mapSprite, "Level" + j);
				Scene.Child<UILabel>(level, "LevelNum");
				Scene.Button("LevelSprite", levels, "LevelBtnResponse", level).AddComponent<UISprite>();
				Transform trough = Scene.Child<Transform>(level, "StarTrough");
				foreach (string star in new[] { "StarLeft", "StarMid", "StarRight" }) Scene.Child<UISprite>(trough, star);
			}
			Scene.Screen<LevelInfoUI>();
			Scene.Screen<UpgradeTjUI>();
			Scene.Screen<ProgressUI>();
			Scene.Screen<GiftUI>();
			Scene.Screen<Gift2UI>();
			Scene.Screen<NewPGiftUI>();
			Scene.Screen<Gold>();
			if (extra != null) extra();
		});
	}
}
