// Stand-in for the Unity engine: Time, Input, Random, Debug, PlayerPrefs, Application and small utilities.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {

	/// <summary>
	/// Engine statics held in memory for the host to drive and reset.
	/// </summary>
	public static class Time {
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float) now; } }
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class Input {
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
	}

	public static class Random {
		internal static System.Random rng = new System.Random ();
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
		public static float Range (float min, float max) { return min + (float) rng.NextDouble () * (max - min); }
		public static float value { get { return (float) rng.NextDouble (); } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void LogException (Exception e) { Console.WriteLine ("Exception: " + e); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
		/// <summary>
		/// Values live only in memory; nothing is written to disk as Unity does.
		/// </summary>
		public static void Save () { }
	}

	public static class Application {
		internal static bool quitRequested;
		public static void Quit () { quitRequested = true; Debug.Log ("Application.Quit"); }
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { PublicFieldsOnly } }
		};
		/// <summary>
		/// Keeps only public fields, so private fields marked SerializeField, which Unity would
		/// write, are left out.
		/// </summary>
		static void PublicFieldsOnly (JsonTypeInfo info) {
			if (info.Kind != JsonTypeInfoKind.Object) return;
			for (int i = info.Properties.Count - 1; i >= 0; i--)
				if (!(info.Properties[i].AttributeProvider is FieldInfo)) info.Properties.RemoveAt (i);
		}
		public static string ToJson (object obj) { return obj == null ? "" : JsonSerializer.Serialize (obj, obj.GetType (), options); }
	}

	public static class StackTraceUtility {
		public static string ExtractStackTrace () { return new System.Diagnostics.StackTrace (1, true).ToString (); }
	}
}
