// Stand-in for PreviewLabs.PlayerPrefs: typed keys kept in memory, written by Flush to playerprefs.txt in the folder PLAYERPREFS_DIR names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PreviewLabs {
	public static class PlayerPrefs {
		static readonly Dictionary<string, Dictionary<string, object>> loaded = new Dictionary<string, Dictionary<string, object>>();
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		// One line a key: key, type letter (I F B S), value; key and value escaped.
		static string FilePath { get {
			string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
			if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "snipertp");
			return Path.Combine(dir, "playerprefs.txt");
		} }

		static Dictionary<string, object> Data { get {
			string path = FilePath;
			Dictionary<string, object> d;
			if (loaded.TryGetValue(path, out d)) return d;
			loaded[path] = d = new Dictionary<string, object>();
			if (!File.Exists(path)) return d;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				d[Uri.UnescapeDataString(p[0])] = p[1] == "I" ? int.Parse(v, inv) : p[1] == "F" ? float.Parse(v, inv) : p[1] == "B" ? bool.Parse(v) : (object)v;
			}
			return d;
		} }

		static T Get<T>(string key, T defaultValue) { object v; return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static bool GetBool(string key, bool defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Data[key] = value; }
		public static void SetFloat(string key, float value) { Data[key] = value; }
		public static void SetBool(string key, bool value) { Data[key] = value; }
		public static void SetString(string key, string value) { Data[key] = value ?? ""; }

		public static void Flush() {
			string path = FilePath;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Data) {
				string type = kv.Value is int ? "I" : kv.Value is float ? "F" : kv.Value is bool ? "B" : "S";
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + type + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, inv)));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, lines);
		}
	}
}
