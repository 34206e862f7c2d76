// A stand-in for the Unity engine, written from this project's callers and not from the engine's
// source: preferences kept in a file, JSON, the application and the screen.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	/* Kept in PlayerPrefs.json in the working directory: Save writes it, the first use reads it. */
	public static class PlayerPrefs {

		private const string FilePath = "PlayerPrefs.json";

		internal class Store {
			public Dictionary<string, int> ints = new Dictionary<string, int> ();
			public Dictionary<string, string> strings = new Dictionary<string, string> ();
		}

		private static Store store;

		private static Store Loaded {
			get {
				if (store == null) {
					store = File.Exists (FilePath) ? JsonUtility.FromJson<Store> (File.ReadAllText (FilePath)) : new Store ();
				}
				return store;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return Loaded.ints.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Loaded.ints [key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			return Loaded.strings.TryGetValue (key, out string value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			Loaded.strings [key] = value;
		}

		public static bool HasKey (string key) {
			return Loaded.ints.ContainsKey (key) || Loaded.strings.ContainsKey (key);
		}

		public static void Save () {
			File.WriteAllText (FilePath, JsonUtility.ToJson (Loaded));
		}

		public static void DeleteAll () {
			store = new Store ();
		}
	}

	/* Public fields, enums as numbers, through the runtime's System.Text.Json. */
	public static class JsonUtility {

		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) {
			return JsonSerializer.Serialize (obj, obj.GetType (), options);
		}

		public static T FromJson<T> (string json) {
			return JsonSerializer.Deserialize<T> (json, options);
		}
	}

	public static class Application {

		public static event System.Action quitting;

		/* No browser here: the address is printed. */
		public static void OpenURL (string url) {
			System.Console.WriteLine ("Open URL: " + url);
		}

		public static void Quit () {
			quitting?.Invoke ();
		}
	}

	public static class Screen {
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
