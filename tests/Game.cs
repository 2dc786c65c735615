using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game is built on statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The tests begin behind the package check: the managers and the player are made as the lines of GameR.Awake after
// the check make them, on saved prefs of their own.
static class Game
{
	static string prefsDir;

	public static void Begin()
	{
		Host.Reset();
		GameR.gameState = GameState.MODE;
		PlayUI.gStartCoolTime = -100; // a cool-down kept from the last test's clock, which starts again at 0
		UsePrefs(null);
		Managers();
	}

	// The game started again on what it saved.
	public static void Restart()
	{
		UsePrefs(Path.Combine(prefsDir, "playerprefs.txt"));
		Managers();
	}

	static void UsePrefs(string copyOf)
	{
		// Each run gets a new directory, so saves from an earlier test never leak in. Restart
		// copies the saved file over to keep what the game wrote.
		prefsDir = Path.Combine(Path.GetTempPath(), "snipertp-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefsDir);
		if (copyOf != null && File.Exists(copyOf)) File.Copy(copyOf, Path.Combine(prefsDir, "playerprefs.txt"));
		// The player prefs read and write in the directory this variable names.
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefsDir);
	}

	static void Managers()
	{
		GameR.mapManager = new MapManagerR();
		GameR.weaponManager = new WeaponManagerR();
		GameR.propManager = new PropManagerR();
		GameR.modeManager = new ModeManagerR();
		GameR.gameManager = new GameManagerR();
		PlayerRManager.player = new PlayerR();
	}
}
