/*
 * Drives the role screen in a built menu scene and checks what it shows and what its defense
 * upgrade does. Open builds the Role and RoleUpdate screens through Menu.Load, shows the role
 * screen and hands back the static Role.roleScript, which every test uses. Hold stands in for a
 * player keeping the upgrade button down: it presses a fresh UpdateButton, runs frames, then
 * releases it, so each held frame is one upgrade step. Player and manager values set before
 * ShowRole(true) are what the screen reads when it is shown again.
 */
using UnityEngine;
using Xunit;

// The role screen and its defense upgrade.
public class RoleTests
{
	static Role Open()
	{
		Game.Begin();
		Menu.Load(() =>
		{
			Role r = Scene.Screen<Role>();
			// The role screen gets a single scale tween, made under roleObj, so showing it has a
			// tween to play.
			r.tweens = new UITweener[] { Scene.Child<TweenScale>(r.roleObj, "Tween") };
			// The upgrade screen is built in the same scene, so the Plus button can open it
			// through RoleUpdate.updateScript.
			Scene.Screen<RoleUpdate>();
			Menu.Pre();
		});
		// Tests read the screen through the static Role.roleScript, the instance ShowRole is
		// called on here.
		Role.roleScript.ShowRole(true);
		return Role.roleScript;
	}

	// Holds the upgrade button for some frames.
	static void Hold(int frames)
	{
		GameObject b = new GameObject("UpdateButton");
		b.AddComponent<UpdateButton>();
		b.SendMessage("OnPress", true);
		// Each frame is one Scene.Step, a thirtieth of a second, and the upgrade tests count their
		// steps in frames, not seconds.
		for (int i = 0; i < frames; i++) Host.Frame(Scene.Step);
		b.SendMessage("OnPress", false);
	}

	[Fact]
	public void TheRoleScreenShowsThePlayerHisGunsAndProps()
	{
		Role role = Open();
		PlayerR p = PlayerRManager.player;
		p.setMixedLevel(4);
		p.setMixedLevelProcess(0.25f);
		p.setDefLevel(2);
		p.setLevelUpgrade(0.5f);
		p.setSMode(7, 30, 2, 5);
		GameR.weaponManager.GetWeapon(p.curSelectedMainGun).setLV(2, false);
		GameR.propManager.getArmor(1).setCount(1, false);
		GameR.propManager.setCurSelectedArmor(1);
		GameR.propManager.getDecoy().setCount(0, false);
		// Shown again after the setters so the labels are filled from these values.
		role.ShowRole(true);

		Assert.True(role.roleObj.gameObject.activeSelf);
		Assert.True(BackG.bgScrpit.bgObj.gameObject.activeSelf);
		Assert.Equal(GameState.ROLE, GameR.gameState);
		Assert.Equal("4", role.mixedLevel.text);
		Assert.Equal(0.25f, role.mixedLevelProcess.value);
		// The experience label follows the process value: 0.25 of 100 reads 25/100.
		Assert.Equal("25/100", role.exp.text);
		Assert.Equal("2", role.defense.text);
		Assert.Equal(0.5f, role.defenseSlider.value);
		Assert.Equal(new[] { "7", "30", "2", "5" }, new[] { role.killG.text, role.killZ.text, role.killB.text, role.killHeadshot.text });
		Assert.Equal("m24", role.mainSprite.spriteName);
		Assert.Equal("M24", role.mainName.text);
		Assert.Equal("LV.2", role.mainLv.text);
		// The main gun at LV.2 lights the first two of its five stars.
		Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(role.mainStars, s => s.activeSelf));
		Assert.Equal("ak", role.subSprite.spriteName);
		Assert.Equal("LV.0", role.subLv.text);
		Assert.False(role.subStars[0].activeSelf);
		// Slots follow the Item buttons' order in the last test (grenade, armor, gloves, medical,
		// decoy); the third slot and the decoy, its count set to 0, are hidden.
		Assert.Equal(new[] { true, true, false, true, false }, System.Array.ConvertAll(role.propSprites, s => s.gameObject.activeSelf));
		Assert.Equal("Grenade1", role.propSprites[0].spriteName);
		Assert.Equal("Armor2", role.propSprites[1].spriteName);
		Assert.Equal("Medical", role.propSprites[3].spriteName);
	}

	[Fact]
	public void HoldingTheUpgradeSpendsCoinsAndRaisesTheDefenseAndClosingKeepsTheProgress()
	{
		Role role = Open();
		RoleUpdate up = RoleUpdate.updateScript;
		PlayerRManager.player.setCoins(1000);
		// Plus opens the upgrade over the cover, showing level 0 going to 1 for 500 coins.
		Scene.Click("Plus", role, "RoleResponse");
		Assert.True(up.updateObj.gameObject.activeSelf);
		Assert.True(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.UPDATE, GameR.gameState);
		Assert.Equal("0", up.leftDefenseV.text);
		Assert.Equal("1", up.rightDefenseV.text);
		Assert.Equal("500", up.needCoins.text);

		// At level 0 a step costs 10 coins and 50 steps make a level: after 49 held frames the
		// level is still 0, the 50th raises it, and 50 × 10 = 500 coins are spent.
		Hold(49);
		Assert.Equal(0, PlayerRManager.player.deflevel);
		Hold(1);
		Assert.Equal(1, PlayerRManager.player.deflevel);
		Assert.Equal("成功升级到1级.", ShowMessage.msg.msgLabel.text);
		Assert.Equal(1000 - 50 * 10, PlayerRManager.player.coins);
		Assert.Equal("500", CommonUI.commonUIScript.coins.text);
		Assert.Equal(0f, up.defenseSlider.value);
		Assert.Equal("1", up.leftDefenseV.text);
		// Level 1 to 2 costs 700, so each step now costs 700 / 50 = 14.
		Assert.Equal(new[] { "700", "升级到2级还需要700金币" }, new[] { up.needCoins.text, up.upgradeToStillNeed.text });

		// Five steps: 5 × 14 = 70 coins off the 500 left, slider 5 / 50 = 0.1, and 700 - 70 = 630
		// still needed; the half second after release changes nothing.
		Hold(5);
		Scene.Frames(0.5f);
		Assert.Equal(500 - 5 * 14, PlayerRManager.player.coins);
		Assert.Equal(0.1f, up.defenseSlider.value, 3);
		Assert.Equal("630", up.needCoins.text);
		Assert.Equal("升级到2级还需要630金币", up.upgradeToStillNeed.text);

		// Closing keeps the partial progress: the role screen shows the same 0.1, and it survives
		// Game.Restart.
		Scene.Click("XSprite", up, "RoleUpdateResponse");
		Assert.False(up.updateObj.gameObject.activeSelf);
		Assert.False(Cover.coverScript.coverObj.gameObject.activeSelf);
		Assert.Equal(GameState.ROLE, GameR.gameState);
		Assert.True(role.roleObj.gameObject.activeSelf);
		Assert.Equal("1", role.defense.text);
		Assert.Equal(0.1f, role.defenseSlider.value, 3);
		Game.Restart();
		Assert.Equal(0.1f, PlayerRManager.player.deflevelUpgrade, 3);
		Assert.Equal(1, PlayerRManager.player.deflevel);
	}

	[Fact]
	public void WithoutCoinsTheUpgradeShowsTheMessageAndTheCoinsShop()
	{
		Role role = Open();
		PlayerRManager.player.setCoins(10);
		Scene.Click("Plus", role, "RoleResponse");
		// With 10 coins one step at 10 is paid (slider 1 / 50 = 0.02); the next step finds no
		// coins and brings up the message and the coin shop.
		Hold(15);
		Assert.Equal(0, PlayerRManager.player.coins); // the last 10 still pay a step
		Assert.Equal(0.02f, RoleUpdate.updateScript.defenseSlider.value, 3);
		Assert.Equal(GameStringR.noCoins, ShowMessage.msg.msgLabel.text);
		Assert.True(ShowMessage.msg.msgObj.activeSelf);
		Assert.True(Gold.goldScript.goldObj.gameObject.activeSelf);
		Assert.Equal(GameState.GOLD, GameR.gameState);
	}

	[Fact]
	public void TheGunAndPropButtonsOpenThePreparationScreenOnTheirPage()
	{
		Role role = Open();
		Pre pre = Pre.preScript;
		// Both gun buttons open the preparation screen on its gun page showing the main gun.
		foreach (string b in new[] { "InsteadMain", "InsteadSub" })
		{
			role.ShowRole(true);
			Scene.Click(b, role, "RoleResponse");
			Assert.False(role.roleObj.gameObject.activeSelf);
			Assert.True(pre.preObj.gameObject.activeSelf);
			Assert.Equal(GameState.PRE, GameR.gameState);
			Assert.True(pre.gun.activeSelf);
			Assert.False(pre.item.activeSelf);
			Assert.Equal("m24", pre.mainSprite.spriteName);
		}
		// Item1 to Item5 open the item page of these types, in this order.
		ItemType[] pages = { ItemType.GRE, ItemType.CLO, ItemType.GLO, ItemType.MED, ItemType.DEC };
		for (int i = 0; i < 5; i++)
		{
			role.ShowRole(true);
			Scene.Click("Item" + (i + 1), role, "RoleResponse");
			Assert.False(role.roleObj.gameObject.activeSelf);
			Assert.True(pre.item.activeSelf);
			Assert.False(pre.gun.activeSelf);
			Assert.Equal(TypeGun.ITEM, pre.gunType);
			Assert.Equal(pages[i], pre.myItemType);
			Assert.True(pre.titlesT[2].activeSelf);
			// Lets 0.6 s of frames pass before the role screen is shown for the next button.
			Scene.Frames(0.6f);
		}
	}
}
