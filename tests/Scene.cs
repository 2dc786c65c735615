using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The scene's part: the objects a screen's public fields point at, made as a Unity scene holds them, and the
// player's input (NGUI's messages to a button).
static class Scene
{
	public const float Step = 1 / 30f;
	static UIAtlas atlas;

	// Builds the scene with `build` and loads it, so Awakes run after every field is set; then runs the Starts.
	// Every scene holds the objects GameR.Awake finds ("Games", "AndroidToU3d") and the message box.
	public static void Load(string name, Action build)
	{
		// "UI" is scene 0; any other name takes the number after its first three characters, so
		// "map1" is 1.
		Host.AddScene(name, name == "UI" ? 0 : int.Parse(name.Substring(3)), () =>
		{
			GameObject games = new GameObject("Games") { tag = "Games" };
			GameR.gameSoundRes = games.AddComponent<GameSoundResR>();
			Fill(GameR.gameSoundRes);
			GameObject android = new GameObject("AndroidToU3d") { tag = "AndroidToU3d" };
			GameR.purchase = android.AddComponent<Purchase>();
			atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
			foreach (string n in Enum.GetNames(typeof(GUNS))) atlas.spriteList.Add(new UISpriteData { name = n, width = 120, height = 40 });
			foreach (PropR p in GameR.propManager.getAllProps()) atlas.spriteList.Add(new UISpriteData { name = p.spriteName, width = 40, height = 40 });
			Screen<ShowMessage>();
			// The test's objects are built last, so they find the shared objects already there.
			build();
		});
		Application.LoadLevel(name);
		Host.Frame(Step);
	}

	public static void Frames(float seconds)
	{
		// Runs whole steps until the time is covered. A time of 0 runs no frame.
		for (float t = 0; t < seconds; t += Step) Host.Frame(Step);
	}

	// A screen: its object and, for each of its public fields of an engine or NGUI type left unset, an object of
	// its own under it (five of them for an array).
	public static T Screen<T>(string name = null) where T : MonoBehaviour
	{
		T s = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
		Fill(s);
		return s;
	}

	public static void Fill(MonoBehaviour s)
	{
		foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			object v = f.GetValue(s);
			// Fields already set are kept. A destroyed Unity object tests false, so it counts as
			// unset and is made again.
			if (v != null && !(v is Object && !(Object)v)) continue;
			if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
			{
				// Elements are named after the field plus an index, from "stars0" to "stars4".
				Array a = Array.CreateInstance(t.GetElementType(), 5);
				for (int i = 0; i < a.Length; i++) a.SetValue(Make(t.GetElementType(), f.Name + i, s.transform), i);
				f.SetValue(s, a);
			}
			else if (typeof(Object).IsAssignableFrom(t)) f.SetValue(s, Make(t, f.Name, s.transform));
		}
	}

	public static object Make(Type t, string name, Transform parent)
	{
		if (t == typeof(AudioClip)) return new AudioClip { name = name };
		// Non-engine types and abstract types are left null.
		if (t.IsAbstract || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) return null;
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		Component c = go.AddComponent(t);
		// Tweeners start disabled, so one being enabled shows the code played it.
		if (c is UITweener) ((UITweener)c).enabled = false;
		// The shared atlas holds every GUNS name and every prop sprite, so sprite names set by the
		// code resolve.
		if (c is UISprite) ((UISprite)c).atlas = atlas;
		return c;
	}

	public static T Child<T>(Transform parent, string name) where T : Component
	{
		return (T)Make(typeof(T), name, parent);
	}

	// A button as the scene wires it: NGUI's UIButton running the screen's handler, and BtnClick.
	public static GameObject Button(string name, MonoBehaviour target, string handler, Transform parent = null)
	{
		GameObject b = new GameObject(name);
		b.transform.parent = parent ?? target.transform;
		b.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, handler));
		b.AddComponent<BtnClick>();
		return b;
	}

	// A tap as NGUI sends it.
	public static void Click(GameObject button)
	{
		// Press, release, then click, in the order NGUI sends them.
		button.SendMessage("OnPress", true);
		button.SendMessage("OnPress", false);
		button.SendMessage("OnClick");
	}

	// A tap on a button of that name wired to the screen's handler.
	public static void Click(string name, MonoBehaviour screen, string handler)
	{
		Click(Button(name, screen, handler));
	}
}
