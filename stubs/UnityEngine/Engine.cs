// A stand-in for the Unity engine: time, input, screen, application, player preferences, log and GUI labels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad { get; internal set; }
		internal static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mouse; } }
		/// <summary>
		/// Only button 0 counts here, so buttons 1 and 2 always read false; Unity reports those
		/// too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.button && !Host.buttonBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Host.button && Host.buttonBefore; }
		public static bool GetMouseButton(int button) { return button == 0 && Host.button; }
		public static bool anyKey { get { return Host.key || Host.button; } }
		public static bool anyKeyDown { get { return Host.key || GetMouseButtonDown(0); } }
		public static Touch[] touches { get { return Host.touches; } }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
		public static Resolution[] resolutions = new Resolution[0];
		public static Resolution currentResolution;

		/// <summary>
		/// The size changes at once and the fullscreen flag is ignored; Unity applies a resolution
		/// change only when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum SystemLanguage { English, Russian, German, French, Spanish, Italian, Portuguese, Polish, Ukrainian, Chinese, Japanese, Korean, Unknown }

	public static class Application
	{
		public static string dataPath = ".";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Host.loadRequest = name; }
		public static void LoadLevelAsync(string name) { LoadLevel(name); }

		public static void Quit()
		{
			Host.Send("OnApplicationQuit");
			PlayerPrefs.Save();
			Host.quit = true;
		}
	}

	// kept in a plain text file, a line a key: key, type, value separated by tabs
	public static class PlayerPrefs
	{
		private static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static string file;

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }

		public static string Text()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in prefs)
			{
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				sb.Append(p.Key).Append('\t').Append(type).Append('\t').Append(Convert.ToString(p.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			return sb.ToString();
		}

		public static void Load(string path)
		{
			file = path;
			prefs.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				if (p[1] == "int") prefs[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[1] == "float") prefs[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else prefs[p[0]] = p[2];
			}
		}

		public static void Save()
		{
			if (file != null) File.WriteAllText(file, Text());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class GUI
	{
		/// <summary>
		/// Only the text is recorded in Host.labels and the rectangle is ignored; Unity draws the
		/// label on screen.
		/// </summary>
		public static void Label(Rect position, string text) { Host.labels.Add(text); }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(Host.layers, layerName);
			return i;
		}
	}
}
