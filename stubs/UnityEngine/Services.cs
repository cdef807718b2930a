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
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get { return realtimeSinceStartup; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return time; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float maximumDeltaTime { get; set; } = 0.333f;
		public static int frameCount { get; private set; }
		public static float timeScale { get { return sTimeScale; } set { sTimeScale = Math.Max(0f, value); } }

		internal static void Advance(float dt)
		{
			if (dt < 0f) dt = 0f;
			frameCount++;
			unscaledDeltaTime = dt;
			realtimeSinceStartup += dt;
			deltaTime = Math.Min(dt, maximumDeltaTime) * sTimeScale;
			time += deltaTime;
		}
		internal static void Clear()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			sTimeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (type == LogType.Log) Console.WriteLine(text);
			else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : "Error: ") + text);
			Engine.OnLog(text, type);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public static class Random
	{
		static System.Random sRandom = new System.Random();
		public static int seed { set { sRandom = new System.Random(value); } }
		public static float value { get { return (float)sRandom.NextDouble(); } }
		/// min inclusive, max exclusive (returns min when max <= min).
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
		/// min and max inclusive.
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
		public static Vector2 insideUnitCircle
		{
			get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
		}
		public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(1f - z * z);
				return new Vector3(Mathf.Cos(a) * r, Mathf.Sin(a) * r, z);
			}
		}
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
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
		public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key) && !sKeysBefore.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !sKeys.Contains(key) && sKeysBefore.Contains(key); }
		public static bool anyKey { get { return sKeys.Count > 0 || sButtons[0] || sButtons[1] || sButtons[2]; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in sKeys) if (!sKeysBefore.Contains(k)) return true; return false; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
		public static bool multiTouchEnabled { get; set; }
		public static float GetAxis(string axisName) { return 0f; }
		public static string inputString { get { return ""; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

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
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static float dpi { get { return 160f; } }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		static string sDataFolder;
		internal static int sLoadedLevel;
		internal static string sLoadedLevelName = "";
		internal static bool sQuitRequested;

		public static int loadedLevel { get { return sLoadedLevel; } }
		public static string loadedLevelName { get { return sLoadedLevelName; } }
		public static int levelCount { get { return Engine.SceneCount; } }
		public static bool isLoadingLevel { get { return false; } }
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

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string unityVersion { get { return "4.3.4f1"; } }
		public static string version { get { return "1.0"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static string persistentDataPath
		{
			get
			{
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

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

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

	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static string deviceUniqueIdentifier { get { return "standin-device"; } }
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
		public static int vSyncCount { get; set; }
		public static int GetQualityLevel() { return sLevel; }
		public static void SetQualityLevel(int index) { sLevel = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { sLevel = index; }
		static int sLevel;
	}
}
