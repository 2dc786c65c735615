// Stand-in for Unity's built-in components and services the game uses (Animator, Animation, NavMeshAgent, audio,
// camera, physics, Resources, Debug, Android bridge ...): plain state, moved by simulated time where the game needs it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size starts at a fixed 800 by 480 and changes only through SetResolution; Unity
		/// reports the size of the real screen or window.
		/// </summary>
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public class Material : Object { }
	public static class RenderSettings { public static Material skybox { get; set; } }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Resources/<path>.xml or .txt beside the game's assembly
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Any type but TextAsset gives null here, while Unity's Resources.Load returns assets
			// of every type from Resources folders.
			if (systemTypeInstance != typeof(TextAsset)) return null;
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(f)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
			}
			return null;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// playOnAwake is stored but never starts playback here, whereas Unity plays the clip on
		/// awake when it is set.
		/// </summary>
		public bool loop, playOnAwake = true;
		public float volume = 1, minDistance = 1, maxDistance = 500;
		public AudioRolloffMode rolloffMode;
		float startedAt = -1;
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }
		public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); } }
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		internal float length, startedAt;
		public int nameHash { get { return Animator.StringToHash(stateName ?? ""); } }
		public float normalizedTime { get { return stateName == null ? 0 : (Time.time - startedAt) / length; } }
		public bool IsName(string name)
		{
			return stateName != null && (stateName == name || stateName.EndsWith("." + name));
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<int, float> values = new Dictionary<int, float>();
		Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
		public float speed = 1;

		public static int StringToHash(string name)
		{
			int h = 17;
			foreach (char c in name) h = unchecked(h * 31 + c);
			return h;
		}
		public void SetFloat(int id, float value) { values[id] = value; }
		public void SetFloat(string name, float value) { values[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { values[id] = value; }
		public void SetInteger(string name, int value) { values[StringToHash(name)] = value; }
		public void SetBool(string name, bool value) { values[StringToHash(name)] = value ? 1 : 0; }
		public float GetFloat(string name) { float v; return values.TryGetValue(StringToHash(name), out v) ? v : 0; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex) { float w; return layerWeights.TryGetValue(layerIndex, out w) ? w : layerIndex == 0 ? 1 : 0; }

		// Stand-in for the controller asset, which does not exist here: enters a state ("Layer.State") that plays for
		// `length` seconds of normalized time.
		public void Play(string stateName, int layer = 0, float length = 1)
		{
			states[layer] = new AnimatorStateInfo { stateName = stateName, length = length, startedAt = Time.time };
		}
		/// <summary>
		/// States change only through Play here, and setting parameters never moves the state,
		/// unlike a Unity Animator, whose controller transitions on them. A layer that was never
		/// played gives an unnamed state, so IsName is false.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo s;
			return states.TryGetValue(layerIndex, out s) ? s : new AnimatorStateInfo { length = 1 };
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, length = 1;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		string playing;
		float startedAt;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name adds a new state here, while Unity's indexer gives null for a
				// clip the Animation lacks.
				if (!clips.TryGetValue(name, out s)) clips[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play(string animation) { playing = animation; startedAt = Time.time; return true; }
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return isPlaying && playing == name; }
		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				AnimationState s = this[playing];
				return s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || (Time.time - startedAt) * Math.Abs(s.speed) < s.length;
			}
		}
	}

	// Moves its transform straight toward the destination at its speed each frame, turned the way it goes.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		bool stopped = true;
		Vector3 target;
		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { this.target = target; stopped = false; return true; }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }
		public float remainingDistance { get { return Vector3.Distance(transform.position, target); } }
		void Update()
		{
			if (stopped) return;
			Vector3 way = target - transform.position;
			way.y = 0;
			if (way.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(way);
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1, startSpeed = 5;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		/// <summary>
		/// Changes velocity at once by force/mass, as an impulse would; Unity's default AddForce
		/// applies a continuous force over the physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force / mass; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public float fov = 60;
		public float fieldOfView { get { return fov; } set { fov = value; } }
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan(fov * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width * 2 - 1) * h * aspect, y = (position.y / Screen.height * 2 - 1) * h;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	// A box of `size` around the transform's position (plus center).
	public class Collider : Component
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		public bool enabled = true;
		internal bool Hit(Vector3 o, Vector3 d, float max, out float dist)
		{
			Vector3 c = transform.position + center, lo = c - size * 0.5f, hi = c + size * 0.5f;
			float tmin = 0, tmax = max;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, ls = { lo.x, lo.y, lo.z }, hs = { hi.x, hi.y, hi.z };
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f) { if (os[i] < ls[i] || os[i] > hs[i]) return false; continue; }
				float t1 = (ls[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			dist = tmin;
			return true;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			// layerMask is ignored here, though Unity filters by it. A ray that starts inside a
			// box hits it at distance 0, where Unity would not report that collider.
			foreach (GameObject g in Host.Live())
				foreach (Component x in g.components)
				{
					Collider c = x as Collider;
					float d;
					if (c != null && !c.destroyed && c.enabled && g.activeInHierarchy && c.Hit(ray.origin, ray.direction, distance, out d) && d < best)
					{
						best = d;
						hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
					}
				}
			return hitInfo.collider != null;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
		}
	}

	// The Android bridge: nothing answers here (Call<T> gives default(T)), so the package check refuses and the store pays nothing.
	public class AndroidJavaObject
	{
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			object o = typeof(FieldType) == typeof(AndroidJavaObject) ? new AndroidJavaObject() : null;
			return (FieldType)o;
		}
		public static string lastCall; // what the game last asked of Android, for the tests playing the Java side
		public void Call(string methodName, params object[] args) { lastCall = methodName + " " + string.Join(" ", args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
