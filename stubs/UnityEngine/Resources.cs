// Stand-in for the Unity engine: Resources (files under a resources folder), TextAsset, AssetBundle (a folder), WWW (files), AsyncOperation (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] mBytes = new byte[0];
		public byte[] bytes { get { return mBytes; } }
		public string text { get { return WWW.Decode(mBytes); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool mDone;
		public bool isDone { get { return mDone; } }
		public float progress { get { return mDone ? 1f : 0f; } }
		internal void Finish() { mDone = true; }
		internal static AsyncOperation Done() { AsyncOperation op = new AsyncOperation(); op.mDone = true; return op; }
	}

	public static class Resources
	{
		static string sRoot;
		static Dictionary<string, List<string>> sIndex;
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static readonly string[] sTextExt = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt", "" };
		static readonly string[] sImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };
		static readonly string[] sAudioExt = { ".mp3", ".ogg", ".wav", ".aif", ".aiff" };
		const string MaterialExt = ".mat";
		internal const string ViewExt = ".prefab.json";

		/// The folder Resources.Load reads: by default src/Assets/Resources found above the current or the program's folder.
		internal static string Root
		{
			get
			{
				if (sRoot == null) sRoot = FindDefaultRoot();
				return sRoot;
			}
			set { sRoot = Path.GetFullPath(value); ClearCache(); }
		}
		static string FindDefaultRoot()
		{
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
					if (Directory.Exists(p)) return p;
				}
			return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
		}
		internal static void ClearCache() { sCache.Clear(); sIndex = null; }

		// Relative path without extension (lower case, '/' separators) -> files.
		static Dictionary<string, List<string>> Index
		{
			get
			{
				if (sIndex != null) return sIndex;
				sIndex = new Dictionary<string, List<string>>();
				if (Directory.Exists(Root)) AddToIndex(sIndex, Root);
				return sIndex;
			}
		}
		internal static void AddToIndex(Dictionary<string, List<string>> index, string folder)
		{
			foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
			{
				string ext = KindExt(f);
				if (ext == null) continue;
				string rel = Path.GetRelativePath(folder, f).Replace('\\', '/');
				string key = rel.Substring(0, rel.Length - ext.Length).ToLowerInvariant();
				List<string> l;
				if (!index.TryGetValue(key, out l)) index[key] = l = new List<string>();
				l.Add(f);
			}
		}
		static string KindExt(string file)
		{
			string lower = file.ToLowerInvariant();
			if (lower.EndsWith(ViewExt)) return file.Substring(file.Length - ViewExt.Length);
			string ext = Path.GetExtension(lower);
			if (Array.IndexOf(sTextExt, ext) >= 0 || Array.IndexOf(sImageExt, ext) >= 0 || Array.IndexOf(sAudioExt, ext) >= 0 || ext == MaterialExt)
				return file.Substring(file.Length - ext.Length);
			return null;
		}

		// Loads the asset that a file holds, as the wanted type (null when it can't be that type).
		internal static Object LoadFile(string file, Type type, Dictionary<string, Object> cache)
		{
			Object asset;
			if (!cache.TryGetValue(file, out asset))
			{
				string lower = file.ToLowerInvariant(), ext = Path.GetExtension(lower);
				string name = Path.GetFileName(file);
				if (lower.EndsWith(ViewExt)) asset = ViewLoader.LoadPrefab(file);
				else if (Array.IndexOf(sImageExt, ext) >= 0)
				{
					Texture2D t = new Texture2D(4, 4);
					t.LoadImage(File.ReadAllBytes(file));
					asset = t;
				}
				else if (Array.IndexOf(sAudioExt, ext) >= 0) asset = new AudioClip { mLength = 1f };
				else if (ext == MaterialExt) asset = new Material((Shader)null);
				else asset = new TextAsset { mBytes = File.ReadAllBytes(file) };
				if (asset == null) return null;
				string kind = KindExt(file);
				if (!(asset is GameObject)) asset.name = name.Substring(0, name.Length - kind.Length);
				cache[file] = asset;
			}
			return AsType(asset, type);
		}
		static Object AsType(Object asset, Type type)
		{
			if (asset == null || type == null || type.IsInstanceOfType(asset)) return asset;
			GameObject go = asset as GameObject;
			if ((object)go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		// Blank stand-ins for art that isn't there (textures, materials, sounds, clips, fonts...).
		internal static Object Placeholder(string path, Type type)
		{
			if (type == null || type.Assembly != typeof(Object).Assembly || type.IsAbstract) return null;
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(TextAsset) || type == typeof(Object)) return null;
			string key = "?" + type.FullName + ":" + path.ToLowerInvariant();
			Object o;
			if (sCache.TryGetValue(key, out o)) return o;
			if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(4, 4);
			else if (type == typeof(Material)) o = new Material((Shader)null);
			else if (type == typeof(AudioClip)) o = new AudioClip { mLength = 1f };
			else if (type == typeof(AnimationClip)) o = new AnimationClip { mLength = 1f };
			else if (type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type, true);
			else return null;
			o.name = Path.GetFileName(path);
			sCache[key] = o;
			return o;
		}

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			List<string> files;
			if (path != null && Index.TryGetValue(path.Replace('\\', '/').Trim('/').ToLowerInvariant(), out files))
				foreach (string f in files)
				{
					Object o = LoadFile(f, systemTypeInstance, sCache);
					if (o != null) return o;
				}
			// Unity returns null when no asset matches. Here a blank placeholder, cached by type
			// and path, is returned for a non-abstract engine type other than components,
			// GameObject, TextAsset and Object, when one can be made.
			return Placeholder(path ?? "", systemTypeInstance);
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object[] LoadAll(string path) { return LoadAll(path, null); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string prefix = (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();
			List<Object> r = new List<Object>();
			List<string> keys = new List<string>(Index.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
			{
				if (prefix.Length > 0 && key != prefix && !key.StartsWith(prefix + "/")) continue;
				foreach (string f in Index[key])
				{
					Object o = LoadFile(f, systemTypeInstance, sCache);
					if (o != null) r.Add(o);
				}
			}
			return r.ToArray();
		}
		/// <summary>
		/// Unity frees assets that nothing references. This stub frees nothing, keeps its cache and
		/// returns an operation that is already done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }
	}

	/// A bundle is a folder laid out like the resources folder (Load by file name or relative path); WWW of anything else gives no bundle.
	public class AssetBundle : Object
	{
		readonly string mFolder;
		Dictionary<string, List<string>> mIndex;
		readonly Dictionary<string, Object> mCache = new Dictionary<string, Object>();
		internal AssetBundle(string folder) { mFolder = folder; }
		List<string> Files(string name)
		{
			List<string> r = new List<string>();
			if (mFolder == null || name == null || !Directory.Exists(mFolder)) return r;
			if (mIndex == null) { mIndex = new Dictionary<string, List<string>>(); Resources.AddToIndex(mIndex, mFolder); }
			string key = name.Replace('\\', '/').Trim('/').ToLowerInvariant();
			foreach (KeyValuePair<string, List<string>> kv in mIndex)
				if (kv.Key == key || kv.Key.EndsWith("/" + key)) r.AddRange(kv.Value);
			return r;
		}
		public Object Load(string name) { return Load(name, null); }
		public Object Load(string name, Type type)
		{
			foreach (string f in Files(name))
			{
				Object o = Resources.LoadFile(f, type, mCache);
				if (o != null) return o;
			}
			return null;
		}
	}

	/// file:// URLs (or plain paths) are read at once; a folder gives an AssetBundle. Other URLs fail with an error.
	public sealed class WWW
	{
		byte[] mBytes = new byte[0];
		string mError;
		string mFolder;
		AssetBundle mBundle;

		public WWW(string url)
		{
			url = url ?? "";
			if (url.Contains("://") && !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { mError = "Unsupported URL " + url; return; }
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try
			{
				if (Directory.Exists(path)) mFolder = path;
				else mBytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { mError = "Couldn't open file " + path + ": " + e.Message; }
		}

		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public int bytesDownloaded { get { return mBytes.Length; } }
		public string error { get { return mError; } }
		public byte[] bytes { get { return mBytes; } }
		public string text { get { return Decode(mBytes); } }
		public AssetBundle assetBundle
		{
			get
			{
				if (mFolder == null) return null;
				if (mBundle == null) mBundle = new AssetBundle(mFolder);
				return mBundle;
			}
		}

		internal static string Decode(byte[] b)
		{
			if (b == null) return "";
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}
	}
}
