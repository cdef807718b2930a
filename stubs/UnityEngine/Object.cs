// Stand-in for the Unity engine: Object (null-on-destroy, Destroy, Instantiate, Find), attributes and small enums (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		string mName = "";
		int mId = System.Threading.Interlocked.Increment(ref sNextId);
		internal bool mDestroyed;
		public HideFlags hideFlags;

		public string name
		{
			get { Component c = this as Component; return c != null && (object)c.mGameObject != null ? c.mGameObject.mName0 : mName; }
			set { Component c = this as Component; if (c != null && (object)c.mGameObject != null) c.mGameObject.mName0 = value; else mName = value; }
		}
		internal string mName0 { get { return mName; } set { mName = value ?? ""; } }

		public override int GetHashCode() { return mId; }
		public override bool Equals(object o) { return this == (o as Object) && (o == null || o is Object); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.mDontDestroy = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, new Engine.Pose { position = position, rotation = rotation });
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
		internal Object CloneShallow() { return (Object)MemberwiseClone(); }
		internal void NewId() { mId = System.Threading.Interlocked.Increment(ref sNextId); mDestroyed = false; }
		// Lets a copy made by Instantiate stop sharing inner state with its original.
		internal virtual void OnCloned() { }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				// A type that a GameObject can be assigned to, such as Object itself, gets only
				// the active GameObjects here and none of their components. Unity's
				// FindObjectsOfType(typeof(Object)) returns the components as well.
				if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(go); continue; }
				foreach (Component c in go.mComponents)
					if (type.IsInstanceOfType(c) && !c.mDestroyed) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped here. In Unity it sets where the script appears in the editor's
		/// Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type mType;
		public RequireComponent(Type requiredComponent) { mType = requiredComponent; }
	}
}
