// Stand-in for the engine's static services (Debug, Time, Random, PlayerPrefs) and script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		// When it is set off (the game does so at start), nothing is logged.
		public static Logger logger { get; } = new Logger();
		public static void Log(object message) { if (logger.logEnabled) Console.Out.WriteLine(message); }
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) { if (logger.logEnabled) Console.Out.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogError(object message) { if (logger.logEnabled) Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { if (logger.logEnabled) Console.Error.WriteLine("Exception: " + exception); }
	}

	public sealed class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Time
	{
		static double clock;
		public static float time => (float)clock;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static int frameCount { get; private set; }

		/// <summary>
		/// Time moves by the frame length passed in, not by the wall clock as in Unity, so
		/// Time.time grows only as frames are run, whatever real time passes.
		/// </summary>
		internal static void Advance(float frameTime)
		{
			frameCount++;
			unscaledDeltaTime = frameTime;
			deltaTime = frameTime * timeScale;
			clock += deltaTime;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	// Kept as lines "kind<TAB>key<TAB>value" in the file named by UNITY_STANDIN_PREFS,
	// by default <temp>/unity-standin/PlayerPrefs.txt; written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, (char kind, string value)> entries;

		static string FilePath => Environment.GetEnvironmentVariable("UNITY_STANDIN_PREFS") is string p && p != ""
			? p : Path.Combine(Path.GetTempPath(), "unity-standin", "PlayerPrefs.txt");

		static Dictionary<string, (char kind, string value)> Entries
		{
			get
			{
				if (entries != null) return entries;
				entries = new Dictionary<string, (char, string)>();
				if (File.Exists(FilePath))
					foreach (var parts in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						entries[Unescape(parts[1])] = (parts[0][0], Unescape(parts[2]));
				return entries;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) =>
			System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "t" => "\t", "n" => "\n", "r" => "\r", var c => c });

		static void Set(string key, char kind, string value)
		{
			Entries[key] = (kind, value);
			Save();
		}

		static string Get(string key, char kind) => Entries.TryGetValue(key, out var e) && e.kind == kind ? e.value : null;

		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static bool HasKey(string key) => Entries.ContainsKey(key);
		public static void DeleteKey(string key) { if (Entries.Remove(key)) Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, Entries.Select(e => e.Value.kind + "\t" + Escape(e.Key) + "\t" + Escape(e.Value.value)));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
