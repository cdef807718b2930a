// Stand-in for the Unity engine: colliders, rigidbodies, Physics queries (no hits), LayerMask, NavMesh (straight paths) (plain stand-in, not Unity's code).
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

	/// No scene geometry: rays hit nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return new RaycastHit[0]; }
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
