using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The battle: the "map<n>" scene of a zombie-mode level, as the scene holds it. "Games" gets the battle's parts; the
// prefabs (assets: Instantiate makes scene objects of them) are the weapons 0..27, the player, the maps, the effects,
// the gangsters, zombies and bosses; the spawn points of the level's map; PlayUI, QDT and OverUI.
static class Battle
{
	// Sets the level, loads its map's scene and runs two frames: GamePlayR hands the prefabs over and starts the game,
	// then the player's gun and the first wave start.
	public static void Load(int level = 1, Action extra = null)
	{
		BFAndZombieModeManager.curSelectLevel = level;
		// extra runs after Build, so a test can change the built parts before the first frame.
		Scene.Load("map" + GameR.mapManager.curMapIndex, () => { Build(); if (extra != null) extra(); });
		Host.Frame(Scene.Step);
	}

	// The living enemies of the wave: gangsters (tag "Gangsters") and zombies and bosses (tag "Zombie") of type T.
	public static T[] Wave<T>() where T : RoleImp
	{
		// Dead enemies are retagged "GangstersDeath" or "ZombieDeath" and drop out.
		// GetComponent<T> also drops enemies of another type, so Wave<Gangster>() holds no
		// zombies.
		return GameObject.FindGameObjectsWithTag("Gangsters").Concat(GameObject.FindGameObjectsWithTag("Zombie"))
			.Select(g => g.GetComponent<T>()).Where(r => r != null).ToArray();
	}

	// Hits as the player's shot makes them: ApplyDamage sent upwards from the head or body collider, until it dies.
	public static void Kill(RoleImp r, bool head = true)
	{
		Transform part = r.transform.FindChild(head ? "Head" : "Body");
		// At most 100 hits, so an enemy that never dies comes back alive instead of hanging the
		// test.
		for (int i = 0; i < 100 && r.roleState != RoleState.Die; i++) part.gameObject.SendMessageUpwards("ApplyDamage", head);
	}

	static void Build()
	{
		GameObject games = GameObject.Find("Games");
		GameResR res = games.AddComponent<GameResR>();
		GameSoundResPlayR sounds = games.AddComponent<GameSoundResPlayR>();
		sounds.combo = new AudioClip[20]; // a combo sound for each kill of a spree (PlayCombo indexes them by its length)
		Scene.Fill(sounds);
		foreach (Type t in new[] { typeof(EffectsManagerR), typeof(MoveR), typeof(ArmR), typeof(AdjustGui), typeof(GamePlayR) }) games.AddComponent(t);
		// Every GameObject field of GameResR gets a prefab named after the field and tagged "EF";
		// the lines below then add to or replace some of them.
		foreach (FieldInfo f in typeof(GameResR).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(res, Prefab(f.Name, "EF"));
		res.decoy.tag = "Egg";
		res.decoy.AddComponent<Rigidbody>();
		res.decoy.AddComponent<Egg>();
		res.fireEffect = Prefab("fireEffect", "EF").AddComponent<ParticleSystem>();
		res.shootLine = Prefab("shootLine", "EF").transform;
		res.weapons = new GameObject[28];
		res.maps = new GameObject[5];
		res.bombs = new GameObject[3];
		// The weapon loop also makes the 5 maps (Map1 to Map5) and the 3 bombs, for i below 5 and
		// below 3.
		for (int i = 0; i < 28; i++)
		{
			GameObject w = res.weapons[i] = Prefab("Weapon" + i, "Player");
			PlayerRManager m = w.AddComponent<PlayerRManager>();
			m.gunObject = Scene.Child<Animator>(w.transform, "Gun").gameObject;
			m.shootPos = Scene.Child<Transform>(w.transform, "shootPos");
			m.gunSoundController = w.AddComponent<GunSoundController>();
			Scene.Child<Transform>(w.transform, "Arms").tag = "Arms";
			if (i < 5) res.maps[i] = Prefab("Map" + (i + 1), "MAP");
			if (i < 3) res.bombs[i] = Prefab("Bomb" + i, "EF");
			if (i < 3) res.bombs[i].AddComponent<Rigidbody>();
		}
		// the player: the NavMeshAgent it moves with, the point the enemies aim at, the weapon the game swaps, the camera
		GameObject p = Prefab("PlayerObj", "PlayerObj");
		p.AddComponent<NavMeshAgent>();
		res.playerObj = p.transform;
		At(p.transform, "TowardTo", 0, 1.5f, 0).tag = "TowardTo";
		At(p.transform, "Weapon", 0, 1.5f, 0).tag = "Player";
		Transform cam = At(p.transform, "Main Camera", 0, 1.6f, 0);
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<Camera>();
		cam.gameObject.AddComponent<ARPGFollowCameraController>();
		cam.gameObject.AddComponent<TweenPosition>().enabled = false;
		cam.gameObject.AddComponent<TweenRotation>().enabled = false;
		At(p.transform, "CameraMain", 0, 0, 0).tag = "CameraMain";
		At(p.transform, "CameraSight", 0, 0, 0).tag = "CameraSight";

		BFAndZombieModeManager bf = new GameObject("BFAndZombieModeManager").AddComponent<BFAndZombieModeManager>();
		bf.gangsterAK47 = new[] { Enemy<Gangster>("GangsterAK47", "Gangsters") };
		bf.gangsterHandGun = new[] { Enemy<Gangster>("GangsterHandGun", "Gangsters") };
		bf.zombies = new[] { Enemy<Zombie>("Zombie", "Zombie") };
		bf.bosses = new[] { Enemy<Zombie>("Boss", "Zombie") };

		// the spawn points of the level's map: the enemies come along +z (as they face when made) toward the crystal
		// and the player's points, which face them
		Transform map = At(new GameObject("GenerateGangstersPoints") { tag = "GenerateGangstersPoints" }.transform, "Map" + GameR.mapManager.GetCurMapIndex(), 0, 0, 0);
		// Along z the free points (-20) lie farthest from the player (0), followed by the hide
		// points (-14) and the crystal (-2).
		Points(map, "FreePoint", 6, -20);
		Points(map, "HidePoint", 4, -14);
		At(map, "DestroyObjPos", 0, 0, -2);
		foreach (Transform t in new[] { Points(At(map, "PlayerMovePosTop", 0, 0, 0), "PlayerMovePos1", 2, 0),
			Points(At(map, "PlayerMovePosDown", 0, 0, 0), "PlayerMovePos1", 2, 0), Points(map, "PlayerZombieDown", 2, 0) })
			t.localEulerAngles = new Vector3(0, 180, 0);

		PlayUI play = Scene.Screen<PlayUI>();
		play.sniperPanel.AddComponent<UIPanel>();
		foreach (Component c in new Component[] { play.X, play.curLevel, play.eggCool, play.tjWpSprite })
			c.transform.parent = Scene.Child<Transform>(play.transform, c.name + "Bg");
		QDT qdt = Scene.Screen<QDT>();
		qdt.winTweeners = new UITweener[] { Scene.Child<TweenScale>(qdt.resultWin.transform, "Tween") };
		qdt.lostTweeners = new UITweener[] { Scene.Child<TweenScale>(qdt.resultLost.transform, "Tween") };
		foreach (GameObject g in new[] { qdt.warning.gameObject, qdt.rounds.gameObject, qdt.headShot.gameObject, qdt.resultWin, qdt.resultLost }) g.SetActive(false);
		OverUI over = Scene.Screen<OverUI>();
		over.tweeners = new UITweener[] { Scene.Child<TweenScale>(over.qOver.transform, "Tween") };
	}

	static GameObject Prefab(string name, string tag)
	{
		GameObject g = Host.Prefab(name);
		g.tag = tag;
		return g;
	}

	static Transform At(Transform parent, string name, float x, float y, float z)
	{
		Transform t = Scene.Child<Transform>(parent, name);
		t.localPosition = new Vector3(x, y, z);
		return t;
	}

	static Transform Points(Transform parent, string name, int n, float z)
	{
		Transform t = At(parent, name, 0, 0, z);
		// Points sit 3 apart, centred on x = 0: n = 4 gives -4.5, -1.5, 1.5 and 4.5.
		for (int i = 0; i < n; i++) At(t, name + i, 3 * i - 1.5f * (n - 1), 0, 0);
		return t;
	}

	// An enemy: its role, its NavMeshAgent, head and body colliders (tagged as the player's shot tells them apart),
	// its eyes ahead of them; a gangster's animator, sound, gun flash and blood bar; a zombie's animation and sound.
	static Transform Enemy<T>(string name, string tag) where T : RoleImp
	{
		GameObject g = Prefab(name, tag);
		T r = g.AddComponent<T>();
		g.AddComponent<NavMeshAgent>();
		foreach (string part in new[] { "Head", "Body" })
		{
			// The head cube, 0.3 at height 1.7, spans 1.55 to 1.85. The body, 1.2 tall at height
			// 1, spans 0.4 to 1.6, so the two overlap slightly.
			Collider c = At(g.transform, part, 0, part == "Head" ? 1.7f : 1, 0).gameObject.AddComponent<Collider>();
			c.tag = "Gangster" + part;
			c.size = part == "Head" ? Vector3.one * 0.3f : new Vector3(0.6f, 1.2f, 0.4f);
		}
		r.headObj = At(g.transform, "Eye", 0, 1.7f, 0.5f);
		if (r is Gangster)
		{
			r.roleState = RoleState.None; // the prefab's value: a new gangster chooses to idle or walk
			g.AddComponent<Animator>();
			g.AddComponent<QGangsterSoundController>();
		}
		else
		{
			g.AddComponent<Animation>();
			Scene.Fill(g.AddComponent<ZBSound>());
		}
		Scene.Fill(r);
		return g.transform;
	}
}
