// Stand-in for the Unity engine: Resources (files under a resources folder), TextAsset, AssetBundle (a folder), WWW, WWWForm, AsyncOperation (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] mBytes = new byte[0];
		public byte[] bytes { get { return mBytes; } }
		public string text { get { return WWW.Decode(mBytes); } }
		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool mDone;
		public bool isDone { get { return mDone; } }
		public float progress { get { return mDone ? 1f : 0f; } }
		public int priority;
		public bool allowSceneActivation = true;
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
		internal const string ViewExt = ".prefab.json";

		/// The folder Resources.Load reads: by default src/Assets/Resources found above the current or the program's folder.
		public static string Root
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
			if (Array.IndexOf(sTextExt, ext) >= 0 || Array.IndexOf(sImageExt, ext) >= 0 || Array.IndexOf(sAudioExt, ext) >= 0)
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
			else if (type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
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
		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	/// A bundle is a folder laid out like the resources folder (Load by file name or relative path); WWW of anything else gives no bundle.
	public class AssetBundle : Object
	{
		readonly string mFolder;
		Dictionary<string, List<string>> mIndex;
		readonly Dictionary<string, Object> mCache = new Dictionary<string, Object>();
		internal AssetBundle(string folder) { mFolder = folder; }
		public Object mainAsset { get { return null; } }

		public static AssetBundle CreateFromFile(string path) { return Directory.Exists(path) ? new AssetBundle(path) : null; }

		public bool Contains(string name) { return Files(name).Count > 0; }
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
		public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
		public Object LoadAsset(string name) { return Load(name, null); }
		public Object LoadAsset(string name, Type type) { return Load(name, type); }
		public Object[] LoadAll() { return LoadAll(null); }
		public Object[] LoadAll(Type type)
		{
			List<Object> r = new List<Object>();
			if (mFolder == null) return r.ToArray();
			Files("");
			foreach (List<string> files in mIndex.Values)
				foreach (string f in files) { Object o = Resources.LoadFile(f, type, mCache); if (o != null) r.Add(o); }
			return r.ToArray();
		}
		public void Unload(bool unloadAllLoadedObjects) { mCache.Clear(); }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
		public Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> kv in mFields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	/// file:// is read at once (a folder becomes an AssetBundle); http(s) is fetched in the background; isDone when finished.
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient sHttp = new HttpClient();
		readonly string mUrl;
		volatile bool mDone;
		byte[] mBytes = new byte[0];
		string mError;
		string mFolder;
		AssetBundle mBundle;
		Texture2D mTexture;
		public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
		public int threadPriority;

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			mUrl = url ?? "";
			if (mUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !mUrl.Contains("://")) ReadFile();
			else if (mUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || mUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				Task.Run(() => Fetch(postData, headers));
			else { mError = "Unsupported URL"; mDone = true; }
		}

		void ReadFile()
		{
			string path = mUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(mUrl.Substring(7)) : mUrl;
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try
			{
				if (Directory.Exists(path)) mFolder = path;
				else mBytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { mError = "Couldn't open file " + path + ": " + e.Message; }
			mDone = true;
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, mUrl);
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				using (HttpResponseMessage res = await sHttp.SendAsync(req).ConfigureAwait(false))
				{
					byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Dictionary<string, string> rh = new Dictionary<string, string>();
					foreach (var h in res.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					responseHeaders = rh;
					if (!res.IsSuccessStatusCode) mError = (int)res.StatusCode + " " + res.ReasonPhrase;
					mBytes = body;
				}
			}
			catch (Exception e) { mError = e.Message; }
			mDone = true;
		}

		public string url { get { return mUrl; } }
		public bool isDone { get { return mDone; } }
		public float progress { get { return mDone ? 1f : 0f; } }
		public float uploadProgress { get { return mDone ? 1f : 0f; } }
		public int bytesDownloaded { get { return mDone ? mBytes.Length : 0; } }
		public string error { get { return mDone ? mError : null; } }
		public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }
		public string text { get { return mDone ? Decode(mBytes) : ""; } }
		public AssetBundle assetBundle
		{
			get
			{
				if (!mDone || mFolder == null) return null;
				if (mBundle == null) mBundle = new AssetBundle(mFolder);
				return mBundle;
			}
		}
		public Texture2D texture
		{
			get
			{
				if (mTexture == null) { mTexture = new Texture2D(4, 4); mTexture.LoadImage(bytes); }
				return mTexture;
			}
		}
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public AudioClip audioClip { get { return new AudioClip { mLength = 1f }; } }
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace('+', ' ')); }

		internal static string Decode(byte[] b)
		{
			if (b == null) return "";
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}
	}
}
