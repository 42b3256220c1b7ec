// The start: does the engine's part. It builds each scene the scripts load, runs frames and passes
// the player's typed commands in as mouse and key input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		/// <summary>
		/// Seconds per simulated frame; Wait(1) runs 50 frames.
		/// </summary>
		public const float FRAME = 0.02f;

		/// <summary>the screen, the resolutions, the data folder, the system language and the PlayerPrefs file</summary>
		public static void Setup(string prefsFile, string dataPath, string language)
		{
			Host.Reset();
			Screen.width = 800;
			Screen.height = 600;
			Screen.resolutions = new[] { Res(640, 480), Res(800, 600), Res(1024, 768), Res(1280, 1024), Res(1280, 720), Res(1366, 768), Res(1920, 1080), Res(2560, 1080) };
			Screen.currentResolution = Res(1024, 768);
			Application.dataPath = dataPath;
			Application.systemLanguage = Language(language);
			PlayerPrefs.Load(prefsFile);
			Build.Register();
		}

		private static Resolution Res(int w, int h)
		{
			Resolution r = new Resolution();
			r.width = w;
			r.height = h;
			return r;
		}

		// "ru_RU.UTF-8" is Russian; a language the game has no name for is Unknown
		public static SystemLanguage Language(string lang)
		{
			// Takes the part before the first '_' or '.', in lower case: "ru_RU.UTF-8" gives "ru".
			// A null LANG becomes "" and so maps to Unknown.
			string code = (lang ?? "").Split('_', '.')[0].ToLowerInvariant();
			string[] codes = { "en", "ru", "de", "fr", "es", "it", "pt", "pl", "uk", "zh", "ja", "ko" };
			int i = Array.IndexOf(codes, code);
			// The position in codes is cast straight to SystemLanguage, so "ru" at position 1
			// gives value 1. Reordering codes changes what each code maps to.
			return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
		}

		public static void Main()
		{
			Setup("prefs.txt", Directory.GetCurrentDirectory(), Environment.GetEnvironmentVariable("LANG"));
			Host.eventSceneLoaded += name => Console.WriteLine("scene " + name);
			Host.Load("Logo");
			string line;
			// The loop stops on quit or at the end of input. If input ends first, Application.Quit
			// is called below.
			while (!Host.quit && (line = Console.ReadLine()) != null)
			{
				string reply = Command(line);
				if (reply != null) Console.Write(reply);
			}
			if (!Host.quit) Application.Quit();
		}

		/// <summary>runs one command; gives what it prints, or null</summary>
		public static string Command(string line)
		{
			// Splits at the first space only: "click Book 3" gives the command "click" and the
			// argument "Book 3".
			string[] p = line.Trim().Split(new[] { ' ' }, 2);
			string arg = p.Length > 1 ? p[1].Trim() : "";
			switch (p[0])
			{
				case "scene":
					if (!Host.scenes.ContainsKey(arg)) return "no scene " + arg + "\n";
					Host.Load(arg);
					Wait(FRAME);
					return null;
				case "click":
				case "hover":
					GameObject g = Host.Find(arg);
					if (g == null) return "nothing named " + arg + "\n";
					Camera cam = GameObject.FindGameObjectWithTag(g.layer == Build.GUI ? "CameraGUI" : "MainCamera").GetComponent<Camera>();
					Host.mouse = cam.WorldToScreenPoint(g.transform.position);
					// The mouse rests for three frames before the press. A click then holds the
					// button down for one frame and releases it for one more.
					Wait(FRAME * 3);
					if (p[0] == "hover") return null;
					Host.button = true;
					Wait(FRAME);
					Host.button = false;
					Wait(FRAME);
					return null;
				case "key":
					Host.key = true;
					Wait(FRAME);
					Host.key = false;
					return null;
				case "wait":
					float s;
					// Parsing uses the invariant culture, so "0.5" reads the same in every locale.
					if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) return "wait SECONDS\n";
					Wait(s);
					return null;
				case "look":
					return Look();
				case "prefs":
					return PlayerPrefs.Text();
				case "quit":
					Application.Quit();
					return null;
				case "":
					return null;
				default:
					return "commands: scene NAME, click NAME, hover NAME, key, wait SECONDS, look, prefs, quit\n";
			}
		}

		public static void Wait(float seconds)
		{
			// The 1e-4 margin keeps float drift from adding an extra frame: Wait(0.06) runs three
			// frames, Wait(0) runs none and Wait(0.01) runs one.
			for (float t = 0; t < seconds - 1e-4f && !Host.quit; t += FRAME) Host.Frame(FRAME);
		}

		/// <summary>what the screen shows: a line an object, numbers as numbers, texts, GUI labels and the sounds since the last look</summary>
		public static string Look()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder("scene " + Application.loadedLevelName + "\n");
			foreach (GameObject g in Host.Objects)
			{
				Transform parent = g.transform.parent;
				// Digits under a number line are skipped here, because Shown prints the whole
				// number on the line itself.
				if (parent != null && parent.GetComponent<MGUINumberCollectionLine>() != null) continue;
				string shown = Shown(g);
				if (shown != null) sb.Append(g.name).Append(": ").Append(shown).Append('\n');
			}
			foreach (string l in Host.labels) sb.Append("label: ").Append(l).Append('\n');
			if (Host.played.Count > 0) sb.Append("played: ").Append(string.Join(", ", Host.played)).Append('\n');
			// Clearing played here means each look lists only the sounds since the previous one.
			Host.played.Clear();
			return sb.ToString();
		}

		public static string Shown(GameObject g)
		{
			MGUINumberCollectionLine line = g.GetComponent<MGUINumberCollectionLine>();
			if (line != null)
			{
				List<Transform> digits = new List<Transform>();
				for (int i = 0; i < g.transform.childCount; i++)
				{
					Transform d = g.transform.GetChild(i);
					// Only enabled clones count; the template child named "digit" is ignored.
					if (d.name == "digit(Clone)" && d.renderer.enabled) digits.Add(d);
				}
				if (digits.Count == 0) return null;
				// Digits are read left to right by x, and each mesh name ends in its digit, so
				// "r3" gives 3. One red digit marks the whole number red; otherwise one gray digit
				// marks it gray.
				string[] names = digits.OrderBy(d => d.localPosition.x).Select(d => d.GetComponent<MeshFilter>().mesh.name).ToArray();
				string number = string.Concat(names.Select(n => n.Substring(n.Length - 1)));
				return number + (names.Any(n => n[0] == 'r') ? " (red)" : names.Any(n => n[0] == 'g') ? " (gray)" : "");
			}
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null) return text.text == "" ? null : "\"" + text.text + "\"";
			Renderer r = g.renderer;
			if (r == null || !r.enabled) return null;
			MeshFilter f = g.GetComponent<MeshFilter>();
			if (f != null && f.mesh != null) return f.mesh.name;
			return r.material.mainTexture == null ? "(blank)" : "texture " + r.material.mainTexture.name;
		}
	}
}
