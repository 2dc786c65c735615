// Stand-in for the Unity player loop: lifecycle calls, Invoke, coroutines, messages, Instantiate, Destroy,
// simulated time and scenes by name. Host's public members are the host's part (stubs/Player and the tests);
// no game code calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// Time advances only when the host calls Frame, which runs Start, Update, due Invokes,
	/// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, async loads and queued destroys in
	/// that order, then loads any pending scene. Scenes are build callbacks registered with
	/// AddScene, and Reset clears the scene table and every queue between runs.
	/// </summary>
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Always reports Android here, whereas Unity returns the platform the player actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name)
		{
			if (Host.inFrame) Host.pendingLevel = name;
			else Host.LoadScene(name);
		}
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation { scene = levelName };
			Host.loads.Add(op);
			return op;
		}
	}

	// HTTP POST through HttpClient (which honours the http_proxy setting); done when the answer is in.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool finished;
		string err, body = "";

		public WWW(string url, byte[] postData)
		{
			ByteArrayContent content = new ByteArrayContent(postData);
			content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			client.PostAsync(url, content).ContinueWith(t =>
			{
				try
				{
					HttpResponseMessage r = t.Result;
					body = r.Content.ReadAsStringAsync().Result;
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { err = (e.InnerException ?? e).Message; }
				finished = true;
			});
		}
		public bool isDone { get { return finished; } }
		public string error { get { return finished ? err : null; } }
		public string text { get { return finished ? body : ""; } }
	}

	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool inFrame, building;
		internal static string pendingLevel;
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		static List<Behaviour> toWake = new List<Behaviour>();
		static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<float, Coroutine>> invokes = new List<KeyValuePair<float, Coroutine>>();
		static Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		// --- the host's part ---

		public static void AddScene(string name, int buildIndex, Action build)
		{
			scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
		}

		// A prefab: an asset outside the scene (no lifecycle, not found); Instantiate makes scene objects of it.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.asset = true;
			return g;
		}

		public static void Frame(float deltaTime)
		{
			inFrame = true;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (Behaviour b in Running())
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (Behaviour b in Running()) if (b.started) Call(b, "Update");
			RunInvokes();
			Resume(false);
			foreach (Behaviour b in Running()) if (b.started) Call(b, "LateUpdate");
			// OnGUI runs once per frame here, whereas Unity calls it once per GUI event, so at
			// least twice a frame (layout and repaint).
			foreach (Behaviour b in Running()) if (b.started) Call(b, "OnGUI");
			Resume(true);
			foreach (AsyncOperation op in loads.ToArray())
			{
				// Each frame adds 0.3, so a load reaches 0.9 on its third frame (0.3, 0.6, 0.9)
				// and finishes then unless allowSceneActivation is false; in Unity progress
				// follows the real loading work.
				op.progress = Math.Min(0.9f, op.progress + 0.3f);
				if (op.progress >= 0.9f && op.allowSceneActivation) { loads.Remove(op); pendingLevel = op.scene; op.progress = 1; op.isDone = true; }
			}
			foreach (Object o in toDestroy.ToArray()) DoDestroy(o);
			toDestroy.Clear();
			inFrame = false;
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadScene(l); }
		}

		public static void Reset()
		{
			inFrame = false;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DoDestroy(g);
			objects.Clear(); toWake.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); loads.Clear(); scenes.Clear();
			pendingLevel = null; inFrame = building = false;
			Time.time = Time.deltaTime = 0; Time.frameCount = 0;
			Application.loadedLevel = 0; Application.loadedLevelName = null;
			Screen.SetResolution(800, 480, true);
		}

		// --- the engine's inside ---

		internal static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DoDestroy(g);
			Application.loadedLevel = scenes[name].Key;
			Application.loadedLevelName = name;
			building = true;
			try { scenes[name].Value(); }
			finally { building = false; }
			List<Behaviour> l = new List<Behaviour>(toWake);
			toWake.Clear();
			foreach (Behaviour b in l) if (b && !b.awoken && b.gameObject.activeInHierarchy) Awake(b);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }

		static List<Behaviour> Running()
		{
			List<Behaviour> l = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).awoken && ((Behaviour)c).enabled && !c.destroyed) l.Add((Behaviour)c);
			return l;
		}

		internal static void Woken(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy) return;
			if (building) toWake.Add(b);
			else Awake(b);
		}

		static void Awake(Behaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			foreach (Transform t in g.transform.GetComponentsInChildren<Transform>(true))
			{
				if (nowActive && !t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null) continue;
					if (nowActive)
					{
						if (!b.awoken) Woken(b);
						else if (b.enabled) Call(b, "OnEnable");
					}
					else if (b.awoken)
					{
						if (b.enabled) Call(b, "OnDisable");
						routines.RemoveAll(r => r.owner == b);
					}
				}
			}
		}

		internal static Type FindType(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className) ?? a.GetType("UnityEngine." + className);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo[] ms;
			if (methods.TryGetValue(key, out ms)) return ms;
			List<MethodInfo> l = new List<MethodInfo>();
			for (Type x = t; x != null && x != typeof(Object); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethod) l.Add(m);
			return methods[key] = l.ToArray();
		}

		internal static MethodInfo FindMethod(Type t, string name, int parameters)
		{
			return Methods(t, name).FirstOrDefault(m => m.GetParameters().Length == parameters);
		}

		static bool Invoke(Component target, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		// as the console shows it: the exception and where it was thrown
		internal static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Debug.Log(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? "\n  " + at : ""));
		}

		internal static bool Call(Component target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name, 0);
			return m != null && Invoke(target, m, null);
		}

		internal static bool Send(IEnumerable<GameObject> targets, string name, object value)
		{
			bool found = false;
			foreach (GameObject g in targets)
			{
				if (g.destroyed) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						?? FindMethod(c.GetType(), name, 0);
					if (m == null) continue;
					found = true;
					Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			return found;
		}

		// --- Invoke ---

		internal static void AddInvoke(MonoBehaviour b, string name, float time)
		{
			invokes.Add(new KeyValuePair<float, Coroutine>(Time.time + time, new Coroutine { owner = b, name = name }));
		}

		internal static void CancelInvoke(MonoBehaviour b, string name)
		{
			invokes.RemoveAll(i => i.Value.owner == b && (name == null || i.Value.name == name));
		}

		static void RunInvokes()
		{
			foreach (KeyValuePair<float, Coroutine> i in invokes.Where(x => x.Key <= Time.time).OrderBy(x => x.Key).ToArray())
			{
				if (!invokes.Remove(i) || !i.Value.owner) continue;
				if (!Call(i.Value.owner, i.Value.name))
					Debug.Log("Trying to Invoke method: " + i.Value.owner.GetType().Name + "." + i.Value.name + " couldn't be called.");
			}
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = b, routine = routine, name = name };
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour b, string name)
		{
			foreach (Coroutine c in routines.Where(r => r.owner == b && (name == null || r.name == name)).ToArray()) { c.done = true; routines.Remove(c); }
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; routines.Remove(c); return; }
				c.wait = c.routine.Current;
				c.frame = Time.frameCount;
				if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
			}
			catch (Exception e)
			{
				LogException(e);
				c.done = true;
				routines.Remove(c);
			}
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || !routines.Contains(c)) continue;
				if (!c.owner) { routines.Remove(c); continue; }
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.until;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = Time.frameCount > c.frame;
				if (ready) Step(c);
			}
		}

		// --- Instantiate and Destroy ---

		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject src = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, null, map);
			foreach (KeyValuePair<Object, Object> p in map.ToArray())
				if (p.Key is Component && !(p.Key is Transform)) CopyFields((Component)p.Key, (Component)p.Value, map);
			copy.name = src.name + " (Clone)";
			copy.transform.position = src.transform.position;
			copy.transform.rotation = src.transform.rotation;
			if (place != null) place(copy.transform);
			foreach (Transform t in copy.transform.GetComponentsInChildren<Transform>(true))
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is Behaviour) Woken((Behaviour)c);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.transform.SetParentLocal(parent);
			if (!src.activeSelf) g.SetActive(false);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children.ToArray())
				if (!t.gameObject.destroyed) CloneTree(t.gameObject, g.transform, map);
			return g;
		}

		// The engine's and plug-ins' own fields are copied whole; of the game's, what Unity serializes (public fields).
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
			for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(ft)) continue;
					// For the game's own types only public fields are copied, so, unlike Unity,
					// private fields marked SerializeField keep their defaults. A public field
					// holding a plain class instance is shared with the original, whereas Unity
					// copies a serializable class into the clone.
					if (!engine && (!f.IsPublic || (typeof(ICollection).IsAssignableFrom(ft) && !ft.IsArray && !(ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))))
						continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in (IList)v) n.Add(Remap(x, map));
				return n;
			}
			if (v is IDictionary) // an engine part's own table (an Animator's parameters and states): each clone has its own
			{
				IDictionary n = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in (IDictionary)v) n.Add(e.Key, Remap(e.Value, map));
				return n;
			}
			return v;
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			// Between frames, for example when the host calls it, the object is destroyed at once;
			// Unity always delays Destroy until after the current update loop.
			if (inFrame) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
			else DoDestroy(obj);
		}

		static void DoDestroy(Object obj)
		{
			if (!obj) return;
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				if (c is Transform) return;
				Gone(c);
				c.gameObject.components.Remove(c);
				return;
			}
			Transform[] tree = g.transform.GetComponentsInChildren<Transform>(true);
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToArray()) Gone(c);
			foreach (Transform t in tree) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
			g.transform.SetParentLocal(null);
		}

		static void Gone(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken && !b.destroyed)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(i => i.Value.owner == c);
			routines.RemoveAll(r => r.owner == c);
		}
	}
}
