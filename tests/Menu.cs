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
			Scene.Screen<MapUI>();
			Scene.Screen<LevelUI>();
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
