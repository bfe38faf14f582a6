// Stand-in for Unity's PlayerPrefs: ints, floats and strings kept in a JSON file under Application.persistentDataPath.
using System;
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
		static string file;
		static bool dirty;
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };

		static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Flush(); }

		static Store S
		{
			get
			{
				if (store != null) return store;
				file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				try { store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file), json) : null; }
				catch (Exception e) { Console.Error.WriteLine("PlayerPrefs: unreadable " + file + ": " + e.Message); }
				return store ??= new Store();
			}
		}

		internal static void Flush()
		{
			if (!dirty || store == null) return;
			dirty = false;
			File.WriteAllText(file, JsonSerializer.Serialize(store, json));
		}
		internal static void Forget() { store = null; dirty = false; }

		/// <summary>
		/// This stub has no thread check: Unity throws when PlayerPrefs is used off the main
		/// thread, while here any thread reaches these unlocked dictionaries.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T v)
		{
			S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key);
			d[key] = v;
			dirty = true;
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(S.ints, key, value);
		public static void SetFloat(string key, float value) => Set(S.floats, key, value);
		public static void SetString(string key, string value) => Set(S.strings, key, value ?? "");
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		public static void DeleteKey(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); dirty = true; }
		public static void DeleteAll() { store = new Store(); file ??= Path.Combine(Application.persistentDataPath, "playerprefs.json"); dirty = true; }
		public static void Save() => Flush();
	}
}
