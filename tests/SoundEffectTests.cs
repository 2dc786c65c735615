/*
 * Tests sound, effects, screen scaling and weapon animation in a level-1 battle scene. Load adds
 * the menu and battle music managers, gives the drawn gun a Spas-12 sound controller filled by
 * Scene.Fill and an Animation with WeaponAnimR on its Gun child, and returns the player manager's
 * transform. Fire holds the fire flag until one shot is counted. The sound tests set GameR.bSound
 * before each call they check.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Sounds only while sound is on, effects, scaling to the screen, weapon animations.
public class SoundEffectTests
{
	// Level 1 with music; the drawn gun has a Spas-12's sounds and a legacy animation.
	static Transform Load(Action extra = null)
	{
		Game.Begin();
		Battle.Load(1, () =>
		{
			new GameObject("Menu").AddComponent<GameSoundManager>();
			new GameObject("Battle").AddComponent<GameSoundManagerPlay>();
			Transform w = GameObject.Find("Games").GetComponent<GameResR>().weapons[PlayerRManager.player.curSelectedGun].transform;
			// The controller is set as the PlayerRManager's gunSoundController, and Fill gives its
			// clip fields objects.
			Scene.Fill(w.GetComponent<PlayerRManager>().gunSoundController = w.gameObject.AddComponent<Spas12ex2SoundController>());
			w.FindChild("Gun").gameObject.AddComponent<Animation>().gameObject.AddComponent<WeaponAnimR>();
			extra?.Invoke();
		});
		return PlayerRManager.playerRManager.transform;
	}

	static void Fire()
	{
		PlayerR p = PlayerRManager.player;
		FireBtnClick.bPressedFireBtn = true;
		// Runs until shootCount moves off the start value n, at most 60 frames (two seconds at
		// 1/30 s).
		for (int n = p.shootCount, i = 0; n == p.shootCount && i++ < 60;) Host.Frame(Scene.Step);
		FireBtnClick.bPressedFireBtn = false;
	}

	[Fact]
	public void GunSoundsAndMusicPlayOnlyWhileSoundIsOn()
	{
		GameR.bSound = true;
		Transform w = Load(), g = w.FindChild("Gun");
		AudioSource gun = w.audio, menu = GameObject.Find("Menu").transform.audio, battle = GameObject.Find("Battle").transform.audio;
		Assert.Equal("boltpull", gun.clip.name); // drawn
		// Drawing plays boltpull on the gun's source while the battle music plays and the menu
		// music does not.
		Assert.True(gun.isPlaying && battle.isPlaying && !menu.isPlaying);
		Fire();
		Assert.Equal("Shoot", gun.clip.name);
		Scene.Frames(0.6f);
		PlayerRManager.playerRManager.ReloadGun(true);
		// A reload starts with clipout; the m3Insert message switches the clip to clipin.
		Assert.Equal("clipout", gun.clip.name);
		g.SendMessage("m3Insert");
		Assert.Equal("clipin", gun.clip.name);
		GameR.bSound = false;
		GameR.gameState = GameState.MODE; // in the menu
		Scene.Frames(1.1f);
		g.SendMessage("m3draw");
		// With sound off in the menu state, neither music nor a later draw plays.
		Assert.False(gun.isPlaying || battle.isPlaying || menu.isPlaying);
		GameR.bSound = true;
		Host.Frame(Scene.Step);
		// Turning sound back on in the menu state brings back only the menu music, within one
		// frame.
		Assert.True(menu.isPlaying && !battle.isPlaying);
	}

	[Fact]
	public void EverySoundClassPlaysItsClipsOnlyWhileSoundIsOn()
	{
		GameR.bSound = false; // zombies quiet
		Load();
		// combo[0] gets a clip so the call that plays it has one.
		GamePlayR.gameSoundResPlay.combo[0] = new AudioClip();
		GameObject g = new GameObject("Sounds");
		g.SetActive(false); // wake with clips
		// Every type whose name holds SoundController, except the base GunSoundController, gets an
		// object under g, with Fill setting its clips.
		foreach (Type t in typeof(GameR).Assembly.GetTypes().Where(t => t.Name.Contains("SoundController") && t != typeof(GunSoundController)))
			Scene.Fill(new GameObject(t.Name) { transform = { parent = g.transform } }.AddComponent(t) as MonoBehaviour);
		g.SetActive(true);
		Host.Frame(Scene.Step);
		foreach (Component c in g.GetComponentsInChildren<MonoBehaviour>().Concat(new Component[] { GamePlayR.gameSoundResPlay, GameR.gameSoundRes, Battle.Wave<Zombie>()[0].GetComponent<ZBSound>() }))
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				// played later; clips gangsters never get
				if (m.Name == "SpinUpDown" || m.Name == "M4a1ClipSound" || c is QGangsterSoundController && m.Name[0] != 'A' && m.Name[0] != 'D') continue;
				foreach (bool on in new[] { false, true })
				{
					AudioSource[] s = c.GetComponentsInChildren<AudioSource>();
					foreach (AudioSource a in s) a.Stop();
					GameR.bSound = on;
					(typeof(GunSoundController).GetMethod(m.Name) ?? m).Invoke(c, m.GetParameters().Select(p => p.ParameterType == typeof(int) ? (object)0 : new AudioClip()).ToArray());
					Assert.True(on == s.Any(a => a.isPlaying), c.GetType().Name + "." + m.Name);
				}
			}
	}

	[Fact]
	public void AWallHitPassesBloodIsGreenForZombiesGuiAndParticlesScaleToTheScreen()
	{
		var gui = new GUITexture[3];
		Load(() =>
		{
			// At 1600 × 720 the inset scale is 2 across and 1.5 down.
			Screen.SetResolution(1600, 720, true);
			GameObject fx = GameObject.Find("Games").GetComponent<GameResR>().hitWallEffect;
			fx.AddComponent<DestroyEffect>().duration = 1;
			fx.AddComponent<ParticleSystem>().gameObject.AddComponent<EffectAdapte>();
			for (int i = 0; i < 3; i++)
				(gui[i] = new GameObject(new[] { "Fire", "ArmL", "Bar" }[i]) { tag = "GUI" }.AddComponent<GUITexture>()).pixelInset = new Rect(10, 10, i < 2 ? 40 : 100, i < 1 ? 40 : 20);
		});
		// squares and the aim keep their shape
		Assert.Equal(new[] { new Rect(20, 15, 80, 80), new Rect(20, 15, 80, 40), new Rect(20, 15, 200, 30) }, gui.Select(t => t.pixelInset));
		// Fire and ArmL scale both sides by 2 (40 to 80, 20 to 40) while the bar takes 2 and 1.5
		// (100 × 20 to 200 × 30); the 10,10 corner becomes 20,15.
		Collider wall = new GameObject("Wall").AddComponent<Collider>();
		wall.size = Vector3.one * 9;
		// The wall's 9-unit box centred at z -9 has its face at -4.5, where the hit effect
		// appears.
		wall.transform.position = Vector3.back * 9;
		Fire();
		GameObject e = GameObject.Find("hitWallEffect (Clone)");
		Assert.Equal(-4.5f, e.transform.position.z, 3);
		Host.Frame(Scene.Step);
		Assert.Equal(1200, e.GetComponent<ParticleSystem>().startSize); // 800 * 1.5
		Scene.Frames(1.1f);
		// DestroyEffect with duration 1 removes the effect within the 1.1 s.
		Assert.False(e);
		// blood: once in 0.2 s, green for zombies
		EffectsManagerR fx = GamePlayR.effectsManager;
		Vector3 p = Vector3.one;
		// Three calls in one frame: the first, in Zombie mode, makes green blood, and the other
		// two fall inside 0.2 s, so the Single below finds just one.
		foreach (GameMode m in new[] { GameMode.ZombieMode, GameMode.ZombieMode, GameMode.SniperMode })
		{
			GameR.modeManager.setCurMode(m);
			fx.PlayBloodOutEffect(p);
		}
		Assert.Equal("bloodOutEffectGreen (Clone)", GameObject.FindGameObjectsWithTag("EF").Single(g => g.name.StartsWith("blood")).name);
		Scene.Frames(0.25f);
		// After 0.25 s the mode is still Sniper, so the blood is red, placed at p like the zombie
		// explosion.
		fx.PlayBloodOutEffect(p);
		fx.PlayZombieDieExplosion(p);
		foreach (string n in new[] { "bloodOutEffectRed", "zombieDieExplosion" }) Assert.Equal(p, GameObject.Find(n + " (Clone)").transform.position);
	}

	[Fact]
	public void TheWeaponAnimatesShotsAndAGrenadeThrow()
	{
		// a is the gun's Animation driven by WeaponAnimR; s is a separate Animation driven by
		// SniperAnim.
		Animation a = Load().FindChild("Gun").animation, s = new GameObject("Sniper").AddComponent<Animation>();
		s.gameObject.AddComponent<SniperAnim>();
		foreach (string m in new[] { "idle", "shoot1", "shootFast" })
		{
			a.gameObject.SendMessage(m);
			// Each message plays the clip named by its lower-cased name.
			Assert.True(a.IsPlaying(m.ToLower()), m);
		}
		// With gun 25 drawn, shoot1 on the gun and PullinBomb on the sniper both run the throw:
		// pullpin, then throw, then deploy, 0.6 s and 0.5 s apart.
		PlayerRManager.player.curSelectedGun = 25;
		a.gameObject.SendMessage("shoot1");
		s.SendMessage("PullinBomb");
		foreach (string step in new[] { "pullpin", "throw", "deploy" })
		{
			Assert.True(a.IsPlaying(step) && s.IsPlaying(step), step);
			Scene.Frames(step == "pullpin" ? 0.6f : 0.5f);
		}
	}
}
