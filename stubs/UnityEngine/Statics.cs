// Stand-in for the Unity engine's static services (Screen, Time, Input, Random, Mathf, Debug,
// Application, PlayerPrefs): only the members that src/ and the host call. The device is an Android
// phone; the host feeds the input and steps the time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// A tap holds the button down for one frame and lets it go the next; the back key is down for
	/// one frame.
	/// </summary>
	public static class Input
	{
		private static int _tapFrames;
		private static bool _down, _up, _back, _escape;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && _down;
		public static bool GetMouseButtonUp(int button) => button == 0 && _up;
		public static bool GetKey(KeyCode key) => key == KeyCode.Escape && _escape;

		public static void tap(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			_tapFrames = 2;
		}

		public static void back()
		{
			_back = true;
		}

		internal static void nextFrame()
		{
			_down = _tapFrames == 2;
			_up = _tapFrames == 1;
			_tapFrames = Math.Max(0, _tapFrames - 1);
			_escape = _back;
			_back = false;
		}

		internal static void reset()
		{
			_tapFrames = 0;
			_back = false;
			nextFrame();
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is excluded; max not above min gives min.
		/// </summary>
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => Math.Min(a, b);
		public static int Abs(int value) => Math.Abs(value);
		public static float Abs(float value) => Math.Abs(value);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogException(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace?.Split('\n')[0]);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static SystemLanguage systemLanguage => CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English;

		public static void Quit()
		{
			PlayerLoop.quit = true;
		}
	}

	/// <summary>
	/// Kept in a file, one key=value a line, so that the next start sees it: PLAYERPREFS_PATH, or
	/// playerprefs.txt in the working folder.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";

		public static bool HasKey(string key) => read().ContainsKey(key);
		public static string GetString(string key) => read().TryGetValue(key, out string value) ? value : string.Empty;
		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		private static Dictionary<string, string> read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
				{
					prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
			}
			return prefs;
		}
	}
}
