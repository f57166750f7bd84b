// Stand-in for UnityEngine's PlayerPrefs: kept in memory and in the JSON file Simulation.PlayerPrefsPath (none = memory only).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedPath;

		internal static void Unload() { store = null; }

		static Store S
		{
			get
			{
				if (store == null || loadedPath != Simulation.PlayerPrefsPath)
				{
					loadedPath = Simulation.PlayerPrefsPath;
					store = loadedPath != null && File.Exists(loadedPath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedPath)) : new Store();
				}
				return store;
			}
		}

		static void Set<T>(Dictionary<string, T> d, string key, T value)
		{
			DeleteKey(key);
			d[key] = value;
			// Every Set writes the file at once here, while Unity keeps changes in memory until
			// Save is called or the application quits.
			Save();
		}

		public static void SetInt(string key, int value) { Set(S.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(S.floats, key, value); }
		public static void SetString(string key, string value) { Set(S.strings, key, value); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return S.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return S.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

		public static void Save()
		{
			if (S != null && loadedPath != null) File.WriteAllText(loadedPath, JsonSerializer.Serialize(store));
		}
	}
}
