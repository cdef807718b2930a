// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes, text, lights, GUI, Gizmos, Graphics; they keep values and draw nothing (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4, Color = 2 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }
		public float depth;
		public int cullingMask = -1;
		public int eventMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public bool useOcclusionCulling = true;
		public bool hdr;
		float mAspect = -1f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (GameObject go in Engine.SceneObjects())
					if (go.activeInHierarchy)
						foreach (Component c in go.mComponents) if (c is Camera && ((Camera)c).enabled && !c.mDestroyed) r.Add((Camera)c);
				r.Sort((a, b) => a.depth.CompareTo(b.depth));
				return r.ToArray();
			}
		}
		public static int allCamerasCount { get { return allCameras.Length; } }

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect
		{
			get { return mAspect > 0f ? mAspect : pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; }
			set { mAspect = value; }
		}
		public void ResetAspect() { mAspect = -1f; }
		public void Render() { }

		// Camera space: x right, y up, z forward (distance in front of the camera).
		Vector3 ViewportToLocal(Vector3 v)
		{
			float hh = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((v.x * 2f - 1f) * hh * aspect, (v.y * 2f - 1f) * hh, v.z);
		}
		Vector3 LocalToViewport(Vector3 l)
		{
			float hh = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Math.Abs(hh) < 1e-12f) hh = 1e-12f;
			return new Vector3((l.x / (hh * aspect) + 1f) * 0.5f, (l.y / hh + 1f) * 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { Transform t = transform; return t.position + t.rotation * ViewportToLocal(v); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Transform t = transform; return LocalToViewport(Quaternion.Inverse(t.rotation) * (p - t.position)); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3(r.width > 0 ? (s.x - r.x) / r.width : 0f, r.height > 0 ? (s.y - r.y) / r.height : 0f, s.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
			return new Ray(near, far - near);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}

	public class Renderer : Component
	{
		bool mEnabled = true;
		Material[] mMaterials = new Material[] { new Material((Shader)null) };
		bool mOwnMaterials;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool castShadows = true, receiveShadows = true;
		public int sortingOrder, lightmapIndex = -1;
		public string sortingLayerName = "Default";
		public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }
		public Material sharedMaterial { get { return mMaterials.Length > 0 ? mMaterials[0] : null; } set { if (mMaterials.Length == 0) mMaterials = new Material[1]; mMaterials[0] = value; } }
		public Material[] sharedMaterials { get { return (Material[])mMaterials.Clone(); } set { mMaterials = value != null ? (Material[])value.Clone() : new Material[0]; } }
		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material material { get { OwnMaterials(); return sharedMaterial; } set { sharedMaterial = value; mOwnMaterials = true; } }
		public Material[] materials { get { OwnMaterials(); return sharedMaterials; } set { sharedMaterials = value; mOwnMaterials = true; } }
		void OwnMaterials()
		{
			if (mOwnMaterials) return;
			mOwnMaterials = true;
			for (int i = 0; i < mMaterials.Length; i++)
				if (mMaterials[i] != null) { Material m = new Material(mMaterials[i]); m.name = mMaterials[i].name + " (Instance)"; mMaterials[i] = m; }
		}
		internal override void OnCloned() { mOwnMaterials = false; }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public bool updateWhenOffscreen;
	}
	public class ParticleRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[0];
		public bool useWorldSpace = true;
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		public int positionCount { get { return mPositions.Length; } set { Array.Resize(ref mPositions, Math.Max(0, value)); } }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
		public Vector3 GetPosition(int index) { return mPositions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}
	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f;
		public bool autodestruct;
	}

	public class Shader : Object
	{
		public int maximumLOD = -1;
		public bool isSupported { get { return true; } }
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Material : Object
	{
		Dictionary<string, object> mProps = new Dictionary<string, object>();
		internal override void OnCloned() { mProps = new Dictionary<string, object>(mProps); }
		public Shader shader;
		public int renderQueue = 2000;
		public string[] shaderKeywords = new string[0];
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			foreach (KeyValuePair<string, object> kv in source.mProps) mProps[kv.Key] = kv.Value;
		}
		public Material(string contents) { shader = Shader.Find(contents); }

		T Get<T>(string name, T fallback) { object v; return mProps.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public bool HasProperty(string name) { return true; }
		public void SetColor(string name, Color value) { mProps[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetFloat(string name, float value) { mProps[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetInt(string name, int value) { mProps[name] = (float)value; }
		public int GetInt(string name) { return (int)Get(name, 0f); }
		public void SetVector(string name, Vector4 value) { mProps[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public void SetTexture(string name, Texture value) { mProps[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 value) { mProps[name + "_ST_offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
		public void SetTextureScale(string name, Vector2 value) { mProps[name + "_ST_scale"] = value; }
		public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
		public void CopyPropertiesFromMaterial(Material m) { foreach (KeyValuePair<string, object> kv in m.mProps) mProps[kv.Key] = kv.Value; }
		public void EnableKeyword(string keyword) { }
		public void DisableKeyword(string keyword) { }
		public bool SetPass(int pass) { return true; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

	public class Texture : Object
	{
		internal int mWidth = 4, mHeight = 4;
		public virtual int width { get { return mWidth; } set { mWidth = value; } }
		public virtual int height { get { return mHeight; } set { mHeight = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public int anisoLevel = 1;
		public float mipMapBias;
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
	}

	public class Texture2D : Texture
	{
		Color[] mPixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); this.format = format; }
		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t.mPixels.Length; i++) t.mPixels[i] = Color.white; return t; } }
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t.mPixels.Length; i++) t.mPixels[i] = Color.black; return t; } }
		public bool Resize(int w, int h) { mWidth = Math.Max(1, w); mHeight = Math.Max(1, h); mPixels = new Color[mWidth * mHeight]; return true; }
		public bool Resize(int w, int h, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(w, h); }
		public Color GetPixel(int x, int y) { return mPixels[Mathf.Clamp(y, 0, mHeight - 1) * mWidth + Mathf.Clamp(x, 0, mWidth - 1)]; }
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * mWidth), (int)(v * mHeight)); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < mWidth && y < mHeight) mPixels[y * mWidth + x] = c; }
		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, mPixels, Math.Min(colors.Length, mPixels.Length)); }
		public Color32[] GetPixels32()
		{
			Color32[] r = new Color32[mPixels.Length];
			for (int i = 0; i < r.Length; i++) r[i] = mPixels[i];
			return r;
		}
		public void SetPixels32(Color32[] colors) { for (int i = 0; i < colors.Length && i < mPixels.Length; i++) mPixels[i] = colors[i]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		/// Keeps the size from a PNG or JPEG header; the pixels stay blank.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P')
			{
				Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
				return true;
			}
			for (int i = 2; i + 9 < data.Length; i++)
				if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
				{
					Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]);
					return true;
				}
			return false;
		}
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;
		public bool isPowerOfTwo;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { mWidth = width; mHeight = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
		public void DiscardContents() { }
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
		public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format) { return new RenderTexture(width, height, depth, format); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];
		public int[] triangles = new int[0];
		public Vector4[] tangents = new Vector4[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		public int subMeshCount = 1;
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
		public void Optimize() { }
		public void MarkDynamic() { }
		public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
		public int[] GetTriangles(int submesh) { return triangles; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Font : Object
	{
		public Material material = new Material((Shader)null);
		public string[] fontNames = new string[0];
		public bool dynamic = true;
		public Font() { }
		public Font(string name) { this.name = name; }
		public bool HasCharacter(char c) { return true; }
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public float offsetZ;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public TextAlignment alignment = TextAlignment.Left;
		public float tabSize = 4f;
		public bool richText = true;
		public Color color = Color.white;
	}

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public int cullingMask = -1;
	}

	public class Projector : Behaviour
	{
		public Material material;
		public float nearClipPlane = 0.1f, farClipPlane = 100f, fieldOfView = 60f, aspectRatio = 1f, orthographicSize = 10f;
		public bool orthographic;
		public int ignoreLayers;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }

	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public float fixedWidth, fixedHeight;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; }
		public static GUIStyle none { get { return new GUIStyle(); } }
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content.text ?? "").Length * Math.Max(1, fontSize) * 0.6f, Math.Max(1, fontSize)); }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
	}

	/// Immediate-mode GUI: nothing is drawn and no button is ever clicked.
	public static class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static int depth;
		public static bool enabled = true, changed;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Button(Rect position, GUIContent content) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static string TextField(Rect position, string text) { return text; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static float HorizontalSlider(Rect position, float value, float left, float right) { return value; }
	}

	public class GUILayoutOption { }
	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public static class Handheld
	{
		public static void Vibrate() { }
		public static bool PlayFullScreenMovie(string path) { return false; }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return false; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return false; }
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
}
