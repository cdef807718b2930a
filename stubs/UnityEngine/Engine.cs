// Stand-in for the Unity engine: the frame loop and object bookkeeping; Engine is the host's entry (not a Unity type) (plain stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- host entry ----

		/// Runs one frame: main-thread callbacks, FixedUpdate, Start, Update, Invokes, coroutines, LateUpdate, destroys, level loads.
		public static void Step(float deltaTime)
		{
			RunPosted();
			Time.Advance(deltaTime);
			MonoBehaviour[] all = sBehaviours.ToArray();
			sFixedAccum += Time.deltaTime;
			// At most five fixed rounds run per Step, and any leftover time stays in sFixedAccum
			// for later Steps. For example, if Time.deltaTime comes out as 0.5 and fixedDeltaTime
			// is 0.02, five rounds run and 0.4 s carries over. Unity bounds this catch-up with
			// Time.maximumDeltaTime instead.
			for (int n = 0; sFixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && n < 5; n++)
			{
				sFixedAccum -= Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in all) if (mb.mOnEnabled && mb.mStarted) Call(mb, "FixedUpdate");
			}
			// Start runs here, after this Step's fixed rounds, so a new behaviour's first
			// FixedUpdate waits for the next Step; in Unity, Start comes before a script's first
			// FixedUpdate in the same frame.
			foreach (MonoBehaviour mb in all)
				if (mb.mOnEnabled && !mb.mStarted && !mb.mDestroyed) { mb.mStarted = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in all) if (mb.mOnEnabled && mb.mStarted) Call(mb, "Update");
			RunInvokes();
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mDone) continue;
				if (!c.mOwner || !c.mOwner.mGameObject.IsLive) { c.Stop(); continue; }
				if (c.Ready()) c.Advance();
			}
			foreach (MonoBehaviour mb in all) if (mb.mOnEnabled && mb.mStarted) Call(mb, "LateUpdate");
			EndFrame();
		}

		/// Destroys every object and clears time, timers and input (PlayerPrefs and registered scenes are kept).
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects()) if ((object)go.mTransform.mParent == null) DestroyNow(go);
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			sPendingLevel = null;
			sPendingOp = null;
			sFixedAccum = 0f;
			lock (sPosted) sPosted.Clear();
			Time.Clear();
			Input.Clear();
			Resources.ClearCache();
			Application.sLoadedLevel = 0;
			Application.sLoadedLevelName = "";
			Application.sQuitRequested = false;
		}

		/// Registers a scene for Application.LoadLevel: its index is the order of registration.
		public static void RegisterScene(string name, Action build)
		{
			int i = sSceneNames.IndexOf(name);
			if (i >= 0) sSceneBuilders[i] = build;
			else { sSceneNames.Add(name); sSceneBuilders.Add(build); }
		}

		/// Loads a registered scene now (Application.LoadLevel waits for the end of the frame).
		public static void LoadScene(string name) { if (RequestLevel(name) != null) LoadPending(); }

		public static string ResourcesRoot { get { return Resources.Root; } set { Resources.Root = value; } }
		public static string DataFolder { get { return Application.persistentDataPath; } set { Application.SetDataFolder(value); } }

		public static void SetMousePosition(Vector3 position) { Input.sMousePosition = position; }
		public static void SetMouseButton(int button, bool held) { Input.sButtons[button] = held; }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.sKeys.Add(key); else Input.sKeys.Remove(key); }

		/// Every console line written through Debug (tests may listen).
		public static event Action<string, LogType> Logged;
		internal static void OnLog(string text, LogType type) { Action<string, LogType> h = Logged; if (h != null) h(text, type); }

		/// True once a script called Application.Quit.
		public static bool QuitRequested { get { return Application.sQuitRequested; } }

		/// Queues an action to run on the frame loop's thread at the start of the next Step (callable from any thread).
		public static void Post(Action action) { lock (sPosted) sPosted.Enqueue(action); }

		// ---- bookkeeping ----

		internal static bool sBuildingPrefab;
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Queue<Action> sPosted = new Queue<Action>();
		static readonly List<string> sSceneNames = new List<string>();
		static readonly List<Action> sSceneBuilders = new List<Action>();
		static int? sPendingLevel;
		static AsyncOperation sPendingOp;
		static float sFixedAccum;

		internal static int SceneCount { get { return sSceneNames.Count; } }

		internal static void Register(GameObject go) { if (!go.mIsPrefab) sObjects.Add(go); }

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> r = new List<GameObject>(sObjects.Count);
			foreach (GameObject go in sObjects) if (!go.mDestroyed) r.Add(go);
			return r;
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || c.mGameObject.mIsPrefab) return;
			sBehaviours.Add(mb);
			Sync(mb);
		}

		internal static void SetPrefab(GameObject go, bool prefab)
		{
			go.mIsPrefab = prefab;
			if (prefab) sObjects.Remove(go);
			else
			{
				sObjects.Add(go);
				foreach (Component c in go.mComponents) if (c is MonoBehaviour) sBehaviours.Add((MonoBehaviour)c);
			}
			foreach (Transform t in go.mTransform.mChildren) SetPrefab(t.mGameObject, prefab);
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's state.
		internal static void Sync(MonoBehaviour mb)
		{
			GameObject go = mb.mGameObject;
			if (mb.mDestroyed || (object)go == null) return;
			bool live = go.IsLive;
			if (live && !mb.mAwoken)
			{
				mb.mAwoken = true;
				Call(mb, "Awake");
				if (mb.mDestroyed) return;
				live = go.IsLive;
			}
			bool want = live && mb.mEnabled;
			if (want && !mb.mOnEnabled) { mb.mOnEnabled = true; Call(mb, "OnEnable"); }
			else if (!want && mb.mOnEnabled) { mb.mOnEnabled = false; Call(mb, "OnDisable"); }
			if (!go.IsLive && mb.mCoroutines.Count > 0) mb.StopAllCoroutines();
		}

		internal static void SyncTree(GameObject go)
		{
			if (go.mIsPrefab || go.mDestroyed) return;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour) Sync((MonoBehaviour)c);
			foreach (Transform t in go.mTransform.mChildren.ToArray()) SyncTree(t.mGameObject);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				Transform p = go.mTransform.mParent;
				Kill(go);
				if ((object)p != null) p.mChildren.Remove(go.mTransform);
				return;
			}
			Component c = obj as Component;
			if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
			if ((object)c != null)
			{
				KillComponent(c);
				if ((object)c.mGameObject != null) c.mGameObject.mComponents.Remove(c);
				return;
			}
			obj.mDestroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray()) if (!(c is Transform)) KillComponent(c);
			foreach (Transform t in go.mTransform.mChildren.ToArray()) Kill(t.mGameObject);
			go.mDestroyed = true;
			go.mTransform.mDestroyed = true;
		}

		static void KillComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && !mb.mDestroyed)
			{
				if (mb.mOnEnabled) { mb.mOnEnabled = false; Call(mb, "OnDisable"); }
				if (mb.mAwoken) Call(mb, "OnDestroy");
				mb.StopAllCoroutines();
				CancelInvoke(mb, null);
			}
			c.mDestroyed = true;
		}

		static void EndFrame()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = sDestroyQueue.Count - 1; i >= 0; i--)
					if (sDestroyQueue[i].Value <= Time.time) { due.Add(sDestroyQueue[i].Key); sDestroyQueue.RemoveAt(i); }
				if (due.Count == 0) break;
				due.Reverse();
				foreach (Object o in due) DestroyNow(o);
			}
			LoadPending();
			sObjects.RemoveAll(go => go.mDestroyed);
			sBehaviours.RemoveAll(mb => mb.mDestroyed);
			sCoroutines.RemoveAll(c => c.mDone);
			Input.EndFrame();
		}

		static void RunPosted()
		{
			while (true)
			{
				Action a;
				lock (sPosted) { if (sPosted.Count == 0) return; a = sPosted.Dequeue(); }
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		// ---- levels ----

		// The level loads at the end of the frame; an unknown level logs an error and gives null.
		internal static AsyncOperation RequestLevel(object nameOrIndex)
		{
			int index = nameOrIndex is int ? (int)nameOrIndex : sSceneNames.IndexOf((string)nameOrIndex);
			if (index < 0 || index >= sSceneNames.Count)
			{
				Debug.LogError("Level '" + nameOrIndex + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			if (sPendingOp != null) sPendingOp.Finish();
			sPendingLevel = index;
			sPendingOp = new AsyncOperation();
			return sPendingOp;
		}

		static void LoadPending()
		{
			if (sPendingLevel == null) return;
			int index = (int)sPendingLevel;
			AsyncOperation op = sPendingOp;
			sPendingLevel = null;
			sPendingOp = null;
			foreach (GameObject go in SceneObjects())
				if ((object)go.mTransform.mParent == null && !go.mDontDestroy) DestroyNow(go);
			Application.sLoadedLevel = index;
			Application.sLoadedLevelName = sSceneNames[index];
			try { if (sSceneBuilders[index] != null) sSceneBuilders[index](); }
			catch (Exception e) { Debug.LogException(e); }
			// The whole scene is built in one go at the end of the Step that requested it. The
			// AsyncOperation therefore goes from not done to done within that frame, while Unity's
			// asynchronous load runs over several frames.
			if (op != null) op.Finish();
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
				if (mb.mOnEnabled) CallNamed(mb, "OnLevelWasLoaded", index, false);
		}

		internal static void Broadcast(string method, object arg)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray()) if (mb.mOnEnabled) CallNamed(mb, method, arg, false);
		}

		// ---- messages ----

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> sMethods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (sMethods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			sMethods[key] = found;
			return found;
		}

		static MethodInfo Pick(MethodInfo[] ms, object value)
		{
			MethodInfo best = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (value == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
				if (best == null) best = m;
			}
			return best;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return;
			object r = Run(mb, Pick(ms, null), null);
			if (r is IEnumerator && mb.mGameObject.IsLive) StartCoroutine(mb, (IEnumerator)r, name);
		}

		// Calls a method by name with 0 or 1 argument; returns its result (or null when it has none).
		internal static object CallNamed(MonoBehaviour mb, string name, object value, bool logMissing)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0)
			{
				if (logMissing) Debug.LogError("Method '" + name + "' not found on " + mb.GetType().Name);
				return null;
			}
			return Run(mb, Pick(ms, value), value);
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				object[] args = null;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					object v = value;
					if (v == null) v = pt.IsValueType ? Activator.CreateInstance(pt) : null;
					else if (!pt.IsInstanceOfType(v) && v is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
						v = Convert.ChangeType(v, pt);
					args = new object[] { v };
				}
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static bool Message(GameObject go, string name, object value)
		{
			if (go.mDestroyed || !go.activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.mDestroyed) continue;
				MethodInfo[] ms = Methods(mb.GetType(), name);
				if (ms.Length == 0) continue;
				got = true;
				Run(mb, Pick(ms, value), value);
			}
			return got;
		}

		// ---- invokes and coroutines ----

		sealed class InvokeItem { public MonoBehaviour target; public string name; public float at, rate; }
		static readonly List<InvokeItem> sInvokes = new List<InvokeItem>();

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			if (Methods(mb.GetType(), name).Length == 0) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
			sInvokes.Add(new InvokeItem { target = mb, name = name, at = Time.time + delay, rate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			sInvokes.RemoveAll(i => (object)i.target == mb && (name == null || i.name == name));
		}
		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			return sInvokes.Exists(i => (object)i.target == mb && (name == null || i.name == name));
		}
		static void RunInvokes()
		{
			foreach (InvokeItem it in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(it)) continue;
				if (it.target.mDestroyed) { sInvokes.Remove(it); continue; }
				if (it.at > Time.time + 1e-4f) continue;
				if (it.rate > 0f) it.at += it.rate; else sInvokes.Remove(it);
				CallNamed(it.target, it.name, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if ((object)mb.mGameObject == null || !mb.mGameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { mOwner = mb, mRoutine = routine, mMethodName = name };
			c.mStack.Push(routine);
			mb.mCoroutines.Add(c);
			sCoroutines.Add(c);
			c.Advance();
			return c;
		}

		// ---- Instantiate ----

		internal struct Pose { public Vector3 position; public Quaternion rotation; }

		internal static Object Clone(Object original, Pose? pose)
		{
			if (!original) { Debug.LogError("The Object you want to instantiate is null."); return null; }
			Component comp = original as Component;
			GameObject src = (object)comp != null ? comp.mGameObject : original as GameObject;
			if ((object)src == null)
			{
				Object copy = original.CloneShallow();
				copy.NewId();
				copy.OnCloned();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = sBuildingPrefab;
			sBuildingPrefab = false;
			GameObject root;
			try { root = CopyNode(src, null, map); }
			finally { sBuildingPrefab = wasBuilding; }
			root.name = src.name + "(Clone)";
			root.mTransform.localPosition = pose.HasValue ? pose.Value.position : src.mTransform.position;
			root.mTransform.localRotation = pose.HasValue ? pose.Value.rotation : src.mTransform.rotation;
			List<Component> copies = new List<Component>();
			foreach (KeyValuePair<Object, Object> kv in map) if (kv.Value is Component && !(kv.Value is Transform)) copies.Add((Component)kv.Value);
			foreach (Component c in copies) { Remap(c, map); c.OnCloned(); }
			foreach (Component c in copies) if (c is MonoBehaviour) sBehaviours.Add((MonoBehaviour)c);
			SyncTree(root);
			return (object)comp != null ? (Object)map[comp] : root;
		}

		static GameObject CopyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.hideFlags = src.hideFlags;
			g.mActiveSelf = src.mActiveSelf;
			Transform st = src.mTransform, gt = g.mTransform;
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			if ((object)parent != null) { gt.mParent = parent; parent.mChildren.Add(gt); }
			map[src] = g;
			map[st] = gt;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component cc = (Component)c.CloneShallow();
				cc.NewId();
				cc.mGameObject = g;
				MonoBehaviour mb = cc as MonoBehaviour;
				if ((object)mb != null)
				{
					mb.mAwoken = mb.mOnEnabled = mb.mStarted = false;
					mb.mCoroutines = new List<Coroutine>();
				}
				g.mComponents.Add(cc);
				map[c] = cc;
			}
			foreach (Transform t in st.mChildren.ToArray())
				if (!t.mDestroyed) CopyNode(t.mGameObject, gt, map);
			return g;
		}

		// Re-points fields of a copied component that referenced the original tree to the copies; arrays and lists are copied.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v == null) continue;
					Object o = v as Object;
					Object n;
					if ((object)o != null) { if (map.TryGetValue(o, out n)) f.SetValue(c, n); continue; }
					Array a = v as Array;
					if (a != null && a.Rank == 1)
					{
						Array copy = (Array)a.Clone();
						RemapList(copy, map);
						f.SetValue(c, copy);
						continue;
					}
					Type vt = v.GetType();
					if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
					{
						IList copy = (IList)Activator.CreateInstance(vt, v);
						RemapList(copy, map);
						f.SetValue(c, copy);
					}
				}
			}
		}

		static void RemapList(IList list, Dictionary<Object, Object> map)
		{
			for (int i = 0; i < list.Count; i++)
			{
				Object o = list[i] as Object;
				Object n;
				if ((object)o != null && map.TryGetValue(o, out n)) list[i] = n;
			}
		}

		// ---- types by name (AddComponent(string), views) ----

		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		static bool sReferencesLoaded;

		// A global-namespace or full name first, then UnityEngine's, then any component of that name.
		internal static Type FindType(string name)
		{
			Type found;
			if (sTypes.TryGetValue(name, out found)) return found;
			if (!sReferencesLoaded) { sReferencesLoaded = true; LoadReferences(); }
			List<Type> all = new List<Type>();
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { all.AddRange(asm.GetTypes()); }
				catch (ReflectionTypeLoadException e) { foreach (Type t in e.Types) if (t != null) all.Add(t); }
			}
			found = all.Find(t => !t.IsNested && t.FullName == name)
				?? all.Find(t => t.Namespace == "UnityEngine" && t.Name == name)
				?? all.Find(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			if (found != null) sTypes[name] = found;
			return found;
		}

		// Loads the game's assemblies that nothing has touched yet (e.g. the plugins), so their types can be named.
		static void LoadReferences()
		{
			Queue<Assembly> todo = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			HashSet<string> seen = new HashSet<string>();
			foreach (Assembly a in todo) seen.Add(a.GetName().Name);
			while (todo.Count > 0)
				foreach (AssemblyName r in todo.Dequeue().GetReferencedAssemblies())
				{
					if (r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib" || !seen.Add(r.Name)) continue;
					try { todo.Enqueue(Assembly.Load(r)); }
					catch (Exception) { }
				}
		}
	}
}
