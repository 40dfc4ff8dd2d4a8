// Stands in for the engine's clocks, screen, application, scene loading, saved settings
// (PlayerPrefs), resources, log and system and quality settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		static double unscaledD;
		static float scale = 1f;

		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)unscaledD; } }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Returns the unscaled game clock, which moves a fixed step per frame, not wall-clock time
		/// since startup as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)unscaledD; } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}

		internal static void Advance()
		{
			unscaledDeltaTime = Engine.FrameTime;
			unscaledD += Engine.FrameTime;
			deltaTime = Engine.FrameTime * scale;
			timeD += (double)Engine.FrameTime * scale;
			frameCount++;
		}

		internal static void Reset()
		{
			timeD = 0;
			unscaledD = 0;
			scale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, where Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string productName { get; set; } = "Game";
		public static string bundleIdentifier { get; set; } = "com.example.game";

		public static bool isPlaying
		{
			// Always true, while Unity gives false in the editor outside Play mode.
			get { return true; }
		}

		[Obsolete("Use SceneManager to determine what scenes have been loaded")]
		public static string loadedLevelName
		{
			get { return Engine.sceneName; }
		}

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}

		public static void Quit()
		{
			// Only logs and the program keeps running, where Unity closes the player.
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			// Only logs the address, where Unity opens it.
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string path;

		// Saves to that file from now on; a file already there replaces the values held. No path
		// (Reset) forgets them.
		internal static void Open(string file)
		{
			path = file;
			if (file == null) values.Clear();
			if (file == null || !File.Exists(file)) return;
			values.Clear();
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]);
				if (f[0] == "i") values[key] = int.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture);
				else if (f[0] == "f") values[key] = float.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = Unescape(f[2]);
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		// Writes every value to the file at the host's path (each change is written at once too).
		public static void Save()
		{
			if (path == null) return;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture)
					: kv.Value is int ? ((int)kv.Value).ToString(System.Globalization.CultureInfo.InvariantCulture)
					: Escape((string)kv.Value);
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(text).Append('\n');
			}
			File.WriteAllText(path, b.ToString());
		}
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text)
		{
			content = text;
		}

		public string text
		{
			get { return content; }
		}

		public override string ToString()
		{
			return content;
		}
	}

	public static class Resources
	{
		// A prefab the host registered under that path, else Resources/<path>.txt beside the
		// program as a TextAsset, else null.
		public static Object Load(string path)
		{
			GameObject prefab = Engine.LoadPrefab(path);
			if (prefab != null) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			// The level shows only as a text prefix on standard output, while Unity passes the
			// message unchanged with a log type to its log handlers.
			Log("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Log("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Log("Exception: " + exception);
		}
	}

	public static class SystemInfo
	{
		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Three fixed levels, starting at the highest, while Unity takes its levels and their
		/// default from the project's quality settings.
		/// </summary>
		static readonly string[] levelNames = { "Low", "Medium", "High" };
		static int level = levelNames.Length - 1;

		public static string[] names
		{
			get { return (string[])levelNames.Clone(); }
		}

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			if (index >= 0 && index < levelNames.Length) level = index;
		}

		public static void SetQualityLevel(int index)
		{
			SetQualityLevel(index, true);
		}

		internal static void Reset()
		{
			level = levelNames.Length - 1;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame: everything but DontDestroyOnLoad objects is destroyed,
		// then the scene the host registered under that name is built.
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}
	}
}
