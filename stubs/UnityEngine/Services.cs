// Stand-in for the Unity engine: Time, Debug, Random, Input, KeyCode, Screen, Application, PlayerPrefs, SystemInfo, QualitySettings (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float sTimeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return sTimeScale; } set { sTimeScale = Math.Max(0f, value); } }

		internal static void Advance(float dt)
		{
			if (dt < 0f) dt = 0f;
			frameCount++;
			// Unity's realtimeSinceStartup follows the wall clock. Here it grows only by the step
			// the host passes, taken before the clamp and the time scale.
			realtimeSinceStartup += dt;
			deltaTime = Math.Min(dt, 1f / 3f) * sTimeScale;
			time += deltaTime;
		}
		internal static void Clear()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			sTimeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Log) Console.WriteLine(text);
			else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : "Error: ") + text);
			Engine.OnLog(text, type);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Random
	{
		static readonly System.Random sRandom = new System.Random();
		/// <summary>
		/// Unity's value can be 1.0, but NextDouble stays below 1, so this value never reaches it.
		/// </summary>
		public static float value { get { return (float)sRandom.NextDouble(); } }
		/// min inclusive, max exclusive (returns min when max <= min).
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
		/// min and max inclusive.
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
	}

	public enum KeyCode
	{
		None = 0, Escape = 27,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Delete = 127
	}

	public static class Input
	{
		internal static Vector3 sMousePosition;
		internal static readonly bool[] sButtons = new bool[3];
		static readonly bool[] sButtonsBefore = new bool[3];
		internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> sKeysBefore = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return sMousePosition; } }
		public static bool GetMouseButton(int button) { return sButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return sButtons[button] && !sButtonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !sButtons[button] && sButtonsBefore[button]; }
		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key) && !sKeysBefore.Contains(key); }

		internal static void EndFrame()
		{
			Array.Copy(sButtons, sButtonsBefore, sButtons.Length);
			sKeysBefore.Clear();
			sKeysBefore.UnionWith(sKeys);
		}
		internal static void Clear()
		{
			sMousePosition = Vector3.zero;
			Array.Clear(sButtons, 0, 3);
			Array.Clear(sButtonsBefore, 0, 3);
			sKeys.Clear();
			sKeysBefore.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 960 by 640 pixels here, while Unity reports the real window or
		/// display size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		static string sDataFolder;
		internal static int sLoadedLevel;
		internal static string sLoadedLevelName = "";
		internal static bool sQuitRequested;

		public static int loadedLevel { get { return sLoadedLevel; } }
		public static string loadedLevelName { get { return sLoadedLevelName; } }
		public static int levelCount { get { return Engine.SceneCount; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLevel(index); }

		/// Asks the host to stop: OnApplicationQuit is sent and PlayerPrefs are saved; the host reads Engine.QuitRequested.
		public static void Quit()
		{
			if (sQuitRequested) return;
			sQuitRequested = true;
			Engine.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// This is always LinuxPlayer here, on any operating system, while Unity reports the
		/// platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string persistentDataPath
		{
			get
			{
				// Unity picks a per-user folder. Here it is a PersistentData folder beside the
				// program, created on first read, and PlayerPrefs are reloaded from it.
				if (sDataFolder == null) SetDataFolder(Path.Combine(AppContext.BaseDirectory, "PersistentData"));
				return sDataFolder;
			}
		}
		internal static void SetDataFolder(string folder)
		{
			sDataFolder = Path.GetFullPath(folder);
			Directory.CreateDirectory(sDataFolder);
			PlayerPrefs.Reload();
		}
		public static string temporaryCachePath
		{
			get { string p = Path.Combine(persistentDataPath, "Cache"); Directory.CreateDirectory(p); return p; }
		}
		public static string dataPath { get { return Path.GetDirectoryName(Resources.Root.TrimEnd('/', '\\')); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
	}


	/// Values kept in memory and written to PlayerPrefs.txt in Application.persistentDataPath by Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;

		static Dictionary<string, object> Values
		{
			get { if (sValues == null) Reload(); return sValues; }
		}
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload()
		{
			sValues = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				int i;
				float f;
				if (p[0] == "i" && int.TryParse(v, out i)) sValues[key] = i;
				else if (p[0] == "f" && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) sValues[key] = f;
				else if (p[0] == "s") sValues[key] = v;
			}
		}
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
	}
}
