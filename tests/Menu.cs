/*
 * Builds the menu scene that the tests run against. Load registers a "UI" scene through
 * Scene.Load, and its callback creates every screen in a fixed order. It gives the weapon, map and
 * level screens the extra children they look up. Last, it runs the caller's optional action inside
 * the same callback. Pre builds the preparation screen and its GameEfResR screen. PreparationTests
 * passes Pre in as that action, so it is built alongside the other screens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The "UI" scene: every menu screen, its fields filled as Scene.Screen fills them, plus the children the screens
// look up by name in their templates.
static class Menu
{
	/// <summary>
	/// extra runs only after every screen below exists, so anything it builds can reach them
	/// through their static script fields.
	/// </summary>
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
			// The weapon template gets a GunSprite child and a UISprite of its own. The template
			// is then left inactive while its parent is active.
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
			// The unlock description is moved under the map screen's UnLockBg child.
			maps.unLockDesc.transform.parent = Scene.Child<Transform>(maps.mapUI.transform, "UnLockBg");
			LevelUI levels = Scene.Screen<LevelUI>();
			// mapSprite goes into the grid before the loop looks up Level1 to Level7 under it.
			levels.mapSprite.parent = levels.uiGrid.transform;
			for (int j = 1; j <= 7; j++)
			{
				Transform level = Scene.Child<Transform>(levels.mapSprite, "Level" + j);
				Scene.Child<UILabel>(level, "LevelNum");
				// Scene.Button returns the button's GameObject, which also gets a UISprite.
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

	// The screen as the scene holds it: the gun template in its grid, the figures, a bar per prop (Bar<i>).
	public static Pre Pre()
	{
		// Pre and PreSliderChange share one GameObject, and pre.psc is linked by hand before
		// either is filled.
		GameObject o = new GameObject("Pre");
		PreSliderChange psc = o.AddComponent<PreSliderChange>();
		Pre pre = o.AddComponent<Pre>();
		pre.psc = psc;
		pre.gunType = TypeGun.ITEM; // the scene's value, so that the first ShowPre lays out all the guns
		Scene.Fill(pre);
		Scene.Fill(psc);
		Scene.Screen<GameEfResR>();
		// Each prop slot gets an item sprite and a Plus marker, which the preparation tests read
		// on props[1].
		foreach (Transform p in pre.props) { Scene.Child<UISprite>(p, "item"); Scene.Child<Transform>(p, "Plus"); }
		Transform g = psc.gunItem;
		// The gun template sits in the Grid with the guns laid out from it, so the tests' child
		// counts include it: 17 children for 16 sniper guns.
		g.parent = Scene.Child<Transform>(o.transform, "Grid");
		g.gameObject.AddComponent<UISprite>();
		Scene.Child<UISprite>(g, "Gun");
		Scene.Child<UILabel>(g, "LabelName");
		Scene.Child<Transform>(g, "Unlock");
		Transform star = Scene.Child<Transform>(g, "Star");
		// The loop gives the gun card five stars (Star1 to Star5) and the screen five Nature
		// sliders with Value labels and five stars (Star0 to Star4), but only three TitleF and
		// three TitleT objects. psc.natureNum[i] reads back the slider just added only if the list
		// was empty before the loop.
		for (int i = 0; i < 5; i++)
		{
			Scene.Child<Transform>(star, "Star" + (i + 1));
			psc.natureNum.Add(Scene.Child<UISlider>(o.transform, "Nature" + i));
			Scene.Child<UILabel>(psc.natureNum[i].transform, "Value");
			psc.stars.Add(Scene.Child<Transform>(o.transform, "Star" + i).gameObject);
			if (i < 3) pre.titlesF.Add(Scene.Child<Transform>(o.transform, "TitleF" + i).gameObject);
			if (i < 3) pre.titlesT.Add(Scene.Child<Transform>(o.transform, "TitleT" + i).gameObject);
		}
		Scene.Child<UILabel>(psc.buyButton.transform, "Label");
		Scene.Child<UILabel>(psc.updateButton.transform, "Label");
		// Each of the five prop lists gets three bars, Bar0 to Bar2, under pre.item. Each bar has
		// Count, Desc and Name labels, a priced BuyBottom, an ItemBottom sprite and a GouBottom,
		// and both buttons are wired to PreResponse.
		foreach (List<UITweener> list in new[] { pre.tweenGre, pre.tweenCloth, pre.tweenGloves, pre.tweenMedical, pre.tweenDecoy })
			for (int i = 0; i < 3; i++)
			{
				Transform bar = Scene.Child<TweenPosition>(pre.item.transform, "Bar" + i).transform;
				// The list stores the bar's TweenPosition through its UITweener base type.
				list.Add(bar.GetComponent<UITweener>());
				foreach (string l in new[] { "Count", "Desc", "Name" }) Scene.Child<UILabel>(bar, l);
				Scene.Child<UILabel>(Scene.Button("BuyBottom", pre, "PreResponse", bar).transform, "price");
				Scene.Child<UISprite>(Scene.Child<Transform>(bar, "ItemBottom"), "item");
				Scene.Button("GouBottom", pre, "PreResponse", bar);
			}
		return pre;
	}
}
