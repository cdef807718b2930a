// Stand-in for the Unity engine: Transform (hierarchy and local/world pose) (plain stand-in, not Unity's code).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		Vector3 mLocalPosition = Vector3.zero;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return (object)mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { localPosition = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { localRotation = (object)mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Vector3 lossyScale
		{
			get { return (object)mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		static float Inv(float f) { return f == 0f ? 0f : 1f / f; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
			return (object)mParent == null ? v : mParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (object)mParent == null ? p : mParent.InverseTransformPoint(p);
			q = Quaternion.Inverse(mLocalRotation) * (q - mLocalPosition);
			return new Vector3(q.x * Inv(mLocalScale.x), q.y * Inv(mLocalScale.y), q.z * Inv(mLocalScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += (object)relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
		}
		// rotations are in local (Self) space, as Unity's default
		public void Rotate(Vector3 eulerAngles) { localRotation = mLocalRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}
		internal void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == (object)mParent) return;
			for (Transform t = p; (object)t != null; t = t.mParent)
				if ((object)t == this) { Debug.LogError("SetParent: cannot parent a transform under its own child"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if ((object)mParent != null) mParent.mChildren.Remove(this);
			mParent = p;
			if ((object)p != null)
			{
				p.mChildren.Add(this);
				if (mGameObject.mIsPrefab != p.mGameObject.mIsPrefab) Engine.SetPrefab(mGameObject, p.mGameObject.mIsPrefab);
			}
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ws.x * Inv(ps.x), ws.y * Inv(ps.y), ws.z * Inv(ps.z));
			}
			Engine.SyncTree(mGameObject);
		}
		internal Transform root { get { Transform t = this; while ((object)t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public int GetChildCount() { return mChildren.Count; }
		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return mChildren[index]; }
		public Transform Find(string name)
		{
			if (name == null) return null;
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.mChildren)
					if (c.mGameObject.mName0 == part && !c.mDestroyed) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		/// <summary>
		/// Enumerates a copy of the child list taken when the loop starts, so children added,
		/// removed or reparented during a foreach don't change what it visits. Unity's enumerator
		/// reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}
}
