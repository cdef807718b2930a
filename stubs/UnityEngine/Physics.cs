// Stand-in for the Unity engine: colliders, rigidbodies, Physics queries (no hits), LayerMask, NavMesh (straight paths) (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class PhysicMaterial : Object { public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f; }

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get { Vector3 s = BoxCollider.Abs(transform.lossyScale); float d = radius * 2f * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d)); }
		}
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
	}
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public bool detectCollisions = true;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get { return true; } }
		public CollisionFlags collisionFlags { get { return CollisionFlags.Below; } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.Below;
		}
		public bool SimpleMove(Vector3 speed)
		{
			Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Impulse: velocity += force / Math.Max(mass, 1e-6f); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				default: velocity += force / Math.Max(mass, 1e-6f) * Time.fixedDeltaTime; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { }
		public void AddExplosionForce(float force, Vector3 position, float radius) { AddExplosionForce(force, position, radius, 0f, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier) { AddExplosionForce(force, position, radius, upwardsModifier, ForceMode.Force); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - position + Vector3.up * upwardsModifier;
			float dist = d.magnitude;
			if (dist > radius) return;
			AddForce(d.normalized * force * (radius > 0f ? 1f - dist / radius : 1f), mode);
		}
		public void SetDensity(float density) { mass = density; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		public bool IsSleeping() { return velocity == Vector3.zero; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
	}
	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// No scene geometry: rays hit nothing.
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int IgnoreRaycastLayer = 4;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray) { return false; }
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return new RaycastHit[0]; }
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
	}

	public struct LayerMask
	{
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		int mMask;
		public int value { get { return mMask; } set { mMask = value; } }
		public static implicit operator int(LayerMask m) { return m.mMask; }
		public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mMask = i; return m; }
		/// Unity's built-in layers by name; any other name is a user layer numbered from 8 in order of first use.
		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(sNames, layerName);
			if (i >= 0 && layerName != "") return i;
			if (string.IsNullOrEmpty(layerName)) return -1;
			if (!sUser.Contains(layerName)) { if (sUser.Count >= 24) return -1; sUser.Add(layerName); }
			return 8 + sUser.IndexOf(layerName);
		}
		public static string LayerToName(int layer)
		{
			if (layer >= 0 && layer < sNames.Length) return sNames[layer];
			return layer >= 8 && layer - 8 < sUser.Count ? sUser[layer - 8] : "";
		}
		static readonly List<string> sUser = new List<string>();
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
		public float distance;
		public int mask;
		public bool hit;
	}

	/// The whole world is walkable ground: paths are straight lines and a point is its own nearest edge.
	public static class NavMesh
	{
		public const int AllAreas = -1;
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
		{
			path.mCorners = new Vector3[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int passableMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, distance = 0f, mask = passableMask, hit = true };
			return true;
		}
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
		{
			return FindClosestEdge(sourcePosition, out hit, allowedMask);
		}
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int passableMask)
		{
			hit = new NavMeshHit { position = targetPosition, normal = Vector3.up, distance = Vector3.Distance(sourcePosition, targetPosition), mask = passableMask };
			return false;
		}
	}

	/// Moves straight toward its destination at speed in Update-time (advanced lazily when read or set).
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f, height = 2f, baseOffset;
		public bool updatePosition = true, updateRotation = true, autoBraking = true;
		public int walkableMask = -1;
		Vector3 mDestination;
		bool mHasPath, mStopped;
		float mLast;
		public Vector3 destination { get { Tick(); return mDestination; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { Tick(); mDestination = target; mHasPath = true; mStopped = false; mLast = Time.time; return true; }
		public bool hasPath { get { Tick(); return mHasPath; } }
		public bool pathPending { get { return false; } }
		public float remainingDistance { get { Tick(); return mHasPath ? Vector3.Distance(transform.position, mDestination) : 0f; } }
		public Vector3 velocity { get { Tick(); return mHasPath && !mStopped ? (mDestination - transform.position).normalized * speed : Vector3.zero; } set { } }
		public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }
		public void Stop() { Tick(); mStopped = true; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { Tick(); mStopped = false; }
		public void ResetPath() { Tick(); mHasPath = false; }
		public bool Warp(Vector3 position) { transform.position = position; mHasPath = false; return true; }
		public bool CalculatePath(Vector3 target, NavMeshPath path) { return NavMesh.CalculatePath(transform.position, target, walkableMask, path); }
		void Tick()
		{
			float dt = Time.time - mLast;
			mLast = Time.time;
			if (!mHasPath || mStopped || dt <= 0f || !enabled || !updatePosition) return;
			Vector3 p = transform.position;
			Vector3 n = Vector3.MoveTowards(p, mDestination, speed * dt);
			if (updateRotation && (n - p).sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(n - p);
			transform.position = n;
			if (Vector3.Distance(n, mDestination) <= Math.Max(stoppingDistance, 1e-3f)) mHasPath = false;
		}
	}
}
