// Stand-in for the Unity engine: colliders, rigidbodies, Physics ray queries (against the colliders' world bounds), LayerMask, NavMesh (straight paths) (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	/// Nothing is simulated: forces are taken and dropped.
	public class Rigidbody : Component
	{
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode) { }
		public void SetDensity(float density) { }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	/// Rays against the world bounds of the enabled colliders of active objects whose layer is in the mask; a ray
	/// starting inside a collider doesn't hit it.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Hits(ray, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		/// Nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return Hits(new Ray(origin, direction), distance, layerMask).ToArray();
		}

		static List<RaycastHit> Hits(Ray ray, float distance, int layerMask)
		{
			List<KeyValuePair<float, RaycastHit>> found = new List<KeyValuePair<float, RaycastHit>>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.mComponents)
				{
					Collider col = c as Collider;
					if ((object)col == null || !col.enabled || col.mDestroyed) continue;
					float t;
					Vector3 normal;
					if (Enter(ray, col.bounds, out t, out normal) && t <= distance)
						found.Add(new KeyValuePair<float, RaycastHit>(t, new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, collider = col }));
				}
			}
			found.Sort((a, b) => a.Key.CompareTo(b.Key));
			return found.ConvertAll(p => p.Value);
		}

		// Where the ray enters the box (slab method): t >= 0 along the ray, and the face's outward normal.
		static bool Enter(Ray ray, Bounds b, out float t, out Vector3 normal)
		{
			Vector3 o = ray.origin, d = ray.direction, min = b.min, max = b.max;
			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			int axis = -1;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < lo || oi > hi) { t = 0f; return false; }
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tEnter) { tEnter = t1; axis = i; }
				if (t2 < tExit) tExit = t2;
			}
			t = tEnter;
			if (axis < 0 || tEnter > tExit || tEnter < 0f) return false;
			float dAxis = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
			float sign = dAxis > 0f ? -1f : 1f;
			normal = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
			return true;
		}
	}

	public struct LayerMask
	{
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		static readonly List<string> sUser = new List<string>();
		/// Unity's built-in layers by name; any other name is a user layer numbered from 8 in order of first use.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = Array.IndexOf(sNames, layerName);
			if (i >= 0) return i;
			if (!sUser.Contains(layerName)) { if (sUser.Count >= 24) return -1; sUser.Add(layerName); }
			return 8 + sUser.IndexOf(layerName);
		}
	}

	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

	public sealed class NavMeshPath
	{
		internal Vector3[] mCorners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
		public Vector3[] corners { get { return (Vector3[])mCorners.Clone(); } }
		public void ClearCorners() { mCorners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}

	public struct NavMeshHit
	{
		public Vector3 position, normal;
	}

	/// The whole world is walkable ground: paths are straight lines and a point is its own nearest edge.
	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
		{
			path.mCorners = new Vector3[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int passableMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up };
			return true;
		}
	}
}
