// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in DataDir/prefs.json and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string path;

		static Store S
		{
			get
			{
				string p = Path.Combine(Host.DataDir, "prefs.json");
				if (store == null || p != path)
				{
					path = p;
					store = File.Exists(p) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(p)) : new Store();
				}
				return store;
			}
		}

		public static void Save()
		{
			Store s = S;
			Directory.CreateDirectory(Host.DataDir);
			File.WriteAllText(path, JsonSerializer.Serialize(s));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return S.ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return S.strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		/// <summary>
		/// Each change writes the file at once in this stub, whereas Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Set(key); S.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Set(key); S.strings[key] = value; Save(); }

		public static void DeleteKey(string key)
		{
			Set(key);
			Save();
		}

		public static void DeleteAll()
		{
			store = new Store();
			path = Path.Combine(Host.DataDir, "prefs.json");
			Save();
		}

		static void Set(string key)
		{
			S.ints.Remove(key);
			S.strings.Remove(key);
		}
	}
}
