// Stand-in for the Unity player: builds the "UI" scene's objects that GameR.Awake looks for, loads it and runs
// frames for a few seconds, printing what the game logs. The package check refuses here, so the game stops there.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.AddScene("UI", 0, () =>
		{
			GameObject games = new GameObject("Games");
			games.tag = "Games";
			games.AddComponent<GameR>();
			games.AddComponent<GameSoundResR>();
			games.AddComponent<GameSoundManager>();
			GameObject android = new GameObject("AndroidToU3d");
			android.tag = "AndroidToU3d";
			android.AddComponent<Purchase>();
		});
		Application.LoadLevel("UI");
		for (int i = 0; i < 90; i++) Host.Frame(1 / 30f);
		Console.WriteLine("Ran " + Time.frameCount + " frames (" + Time.time.ToString("0.0") + " s) of scene \"" + Application.loadedLevelName + "\".");
		Console.WriteLine(GameR.mapManager == null
			? "GameR's package check (U3dCallAndroid.c) refused: the managers stay unset."
			: "The managers are set.");
	}
}
