// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes, text, lights, GUI, Gizmos, Graphics; they keep values and draw nothing (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0, 0, 1, 1);

		/// The first enabled camera (lowest depth) tagged MainCamera.
		public static Camera main
		{
			get
			{
				Camera best = null;
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.mComponents)
							if (c is Camera && ((Camera)c).enabled && !c.mDestroyed && (best == null || ((Camera)c).depth < best.depth)) best = (Camera)c;
				return best;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		float Aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

		// Screen point (pixels, z = distance in front of the camera) <-> world point, by an orthographic or pinhole projection.
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Rect r = pixelRect;
			float vx = r.width > 0 ? (s.x - r.x) / r.width : 0f, vy = r.height > 0 ? (s.y - r.y) / r.height : 0f;
			float hh = orthographic ? orthographicSize : s.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Transform t = transform;
			return t.position + t.rotation * new Vector3((vx * 2f - 1f) * hh * Aspect, (vy * 2f - 1f) * hh, s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Transform t = transform;
			Vector3 l = Quaternion.Inverse(t.rotation) * (p - t.position);
			float hh = orthographic ? orthographicSize : l.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Math.Abs(hh) < 1e-12f) hh = 1e-12f;
			Rect r = pixelRect;
			return new Vector3(r.x + (l.x / (hh * Aspect) + 1f) * 0.5f * r.width, r.y + (l.y / hh + 1f) * 0.5f * r.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, ScreenToWorldPoint(new Vector3(s.x, s.y, farClipPlane)) - near);
		}
	}

	public class Renderer : Component
	{
		bool mEnabled = true;
		Material mMaterial = new Material((Shader)null);
		bool mOwnMaterial;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!mOwnMaterial && mMaterial != null) { string n = mMaterial.name; mMaterial = new Material(mMaterial); mMaterial.name = n + " (Instance)"; }
				mOwnMaterial = true;
				return mMaterial;
			}
			set { mMaterial = value; mOwnMaterial = true; }
		}
		/// <summary>
		/// Unity keeps one material per submesh, but this stub holds only one: reading gives a
		/// one-element array, and setting keeps the first element, or null for a null or empty
		/// array.
		/// </summary>
		public Material[] materials { get { return new Material[] { material }; } set { mMaterial = value != null && value.Length > 0 ? value[0] : null; mOwnMaterial = true; } }
		/// <summary>
		/// Unity's renderer bounds enclose the mesh in world space. Here they are a box at the
		/// object's position, sized by its lossy scale, whatever the mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void OnCloned() { mOwnMaterial = false; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// This is always true here, while in Unity it depends on the graphics hardware.
		/// </summary>
		public bool isSupported { get { return true; } }
		/// <summary>
		/// Unity returns null for a shader name it can't find. This stub always gives a new shader
		/// bearing that name.
		/// </summary>
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		Dictionary<string, object> mProps = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			mProps = new Dictionary<string, object>(source.mProps);
		}
		internal override void OnCloned() { mProps = new Dictionary<string, object>(mProps); }
		public Color color
		{
			get { object v; return mProps.TryGetValue("_Color", out v) ? (Color)v : Color.white; }
			set { SetColor("_Color", value); }
		}
		public void SetColor(string name, Color value) { mProps[name] = value; }
		public void SetFloat(string name, float value) { mProps[name] = value; }
		public void SetTexture(string name, Texture value) { mProps[name] = value; }
	}

	public class Texture : Object
	{
		internal int mWidth = 4, mHeight = 4;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { mWidth = width; mHeight = height; }
		// Keeps the size from a PNG or JPEG header; there are no pixels.
		internal bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P')
			{
				mWidth = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				mHeight = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			for (int i = 2; i + 9 < data.Length; i++)
				if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
				{
					mHeight = data[i + 5] << 8 | data[i + 6];
					mWidth = data[i + 7] << 8 | data[i + 8];
					return true;
				}
			return false;
		}
	}

	public class RenderTexture : Texture { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		Mesh mMesh;
		/// <summary>
		/// Unity's mesh property hands back a copy owned by this filter. Here the same mesh is
		/// returned every time, and it is created empty on first read.
		/// </summary>
		public Mesh mesh { get { if (mMesh == null) mMesh = new Mesh(); return mMesh; } set { mMesh = value; } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object
	{
		public Material material = new Material((Shader)null);
		public void RequestCharactersInTexture(string characters) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor = TextAnchor.UpperLeft;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	/// Immediate-mode GUI: nothing is drawn and no button is ever clicked.
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
