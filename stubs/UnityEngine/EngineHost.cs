// Stand-in for the Unity engine's player loop and scene manager (Unity engine, not available here).
// The start program and the tests drive the game through this class: they register scene builders,
// load a scene and step frames of a fixed 1/30 s. Messages (Awake, Start, Update, OnTriggerEnter...)
// are found by name with reflection, private ones too, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;

		// Scene objects in creation order; the blank prefabs Resources.Load makes are in it too (LiveObjects leaves assets out).
		static readonly List<GameObject> objects = new List<GameObject>();
		// Components in the order they were added: the order of Awake, Start and Update.
		static readonly List<Component> scripts = new List<Component>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(Object obj, double time)> timedDestroys = new List<(Object, double)>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();

		// While a scene is being built, Awake waits until the builder is done (as a scene file loads).
		static int deferAwake;
		static int pendingLevel = -1;
		static AsyncOperation pendingLoadOp;
		static bool inFrame;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
		}

		// Exceptions thrown by the game's scripts; logged and kept (the frame goes on, as in Unity).
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// Set by Application.Quit: the start stops when it sees it.
		public static bool HasQuit { get; internal set; }

		public static int LoadedLevel { get; private set; } = -1;
		public static string LoadedLevelName { get; private set; } = "";
		public static bool IsLoadingLevel => pendingLevel >= 0;

		// ---- the host API ----

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = (name, build);
		}

		public static IEnumerable<GameObject> AllObjects => LiveObjects();

		public static IEnumerable<GameObject> RootObjects
		{
			get
			{
				foreach (var go in LiveObjects())
					if (go.transform.parent == null) yield return go;
			}
		}

		// Loads a scene now (outside a frame): for the start program and tests.
		public static void LoadSceneNow(int index)
		{
			pendingLevel = index;
			DoPendingLoad();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4));
		}

		// One frame: input, Start, FixedUpdate, Update, Invoke timers, coroutines, LateUpdate,
		// physics contacts, end-of-frame coroutines, pending destroys and scene loads.
		public static void Step()
		{
			inFrame = true;
			try
			{
				Time.AdvanceFrame(FrameTime);
				Input.NextFrame();

				var actions = nextFrame.ToArray();
				nextFrame.Clear();
				foreach (var a in actions) Guard(a);

				RunStarts();

				int fixedSteps = Time.TakeFixedSteps();
				for (int i = 0; i < fixedSteps; i++)
				{
					CallAll("FixedUpdate");
					Rigidbody.SimulateAll(Time.fixedDeltaTime);
					ResumeRoutines(r => r.waitingFor is WaitForFixedUpdate);
				}

				CallAll("Update");
				RunInvokes();
				ResumeRoutines(IsReady);
				CallAll("LateUpdate");
				Physics.CheckContacts();
				ResumeRoutines(r => r.waitingFor is WaitForEndOfFrame);

				for (int i = timedDestroys.Count - 1; i >= 0; i--)
				{
					if (Time.timeAsDouble + 1e-5 < timedDestroys[i].time) continue;
					var obj = timedDestroys[i].obj;
					timedDestroys.RemoveAt(i);
					Object.Destroy(obj);
				}
				FlushDestroys();
				if (pendingLevel >= 0) DoPendingLoad();
			}
			finally
			{
				inFrame = false;
			}
		}

		// Destroys every object and forgets all timers, coroutines, input and the loaded scene.
		// Registered scenes stay. For tests that boot the game again in one process.
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) MarkGone(go);
			objects.Clear();
			scripts.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			timedDestroys.Clear();
			nextFrame.Clear();
			Exceptions.Clear();
			pendingLevel = -1;
			pendingLoadOp = null;
			deferAwake = 0;
			LoadedLevel = -1;
			LoadedLevelName = "";
			Time.Reset();
			Random.Reset();
			Input.Reset();
			Physics.Reset();
			Resources.Reset();
			Application.Reset();
			Billing.AnswerPaid = false;
		}

		// Sends a message to every component of every active object (e.g. OnApplicationPause).
		public static void Broadcast(string methodName, object arg = null)
		{
			foreach (var go in LiveObjects())
				if (go.activeInHierarchy) Deliver(go, methodName, arg);
		}

		public static void ReloadPrefs() => PlayerPrefs.Load();

		// An asset of another kind (a texture) the game's asset folders would hold at that path:
		// Resources.Load(path) gives it, untyped or of its type.
		public static void RegisterAsset(string path, Object asset) => Resources.assets[path] = asset;

		// A prefab the game's asset folders would hold: Resources.Load(path) gives it (before the
		// blank fallback). It becomes an asset: out of the scene, never awake; Instantiate copies it.
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefab.isAsset = true;
			Resources.prefabs[path] = prefab;
			var tree = new List<GameObject>();
			CollectTree(prefab.transform, tree);
			foreach (var go in tree)
			{
				objects.Remove(go);
				scripts.RemoveAll(c => c.gameObject == go);
			}
		}

		// The PlayerPrefs values now (for the start's "prefs" command).
		public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.All();

		// Input queue (see Input): each call's frames play after the ones already queued.
		public static void QueueKey(KeyCode key) => Input.QueueKey(key);
		public static void QueueSwipe(Vector2 from, Vector2 to, int frames) => Input.QueueSwipe(from, to, frames);
		public static void QueueTap(Vector2 position) => Input.QueueTap(position);
		public static Vector3 Acceleration { get => Input.accelerationValue; set => Input.accelerationValue = value; }

		public static NetworkReachability InternetReachability
		{
			get => Application.reachability;
			set => Application.reachability = value;
		}

		// ---- objects ----

		internal static void Register(GameObject go) => objects.Add(go);

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (var go in objects.ToArray())
				if (!go.isDestroyed && !go.transform.root.gameObject.isAsset) yield return go;
		}

		internal static List<Object> FindObjects(Type type, bool includeInactive)
		{
			var found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (var go in LiveObjects())
					if (includeInactive || go.activeInHierarchy) found.Add(go);
				return found;
			}
			foreach (var go in LiveObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (var c in go.components)
					if (!c.isDestroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		internal static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = asm.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go == null || go.isDestroyed) return null;
			if (type == typeof(Transform)) return go.transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + type + " is not a component that can be added");
				return null;
			}
			var c = AttachNew(go, type);
			if (go.activeInHierarchy && deferAwake == 0) Awaken(c);
			return c;
		}

		static Component AttachNew(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(go);
			go.components.Add(c);
			scripts.Add(c);
			return c;
		}

		static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabledFlag;

		static void Awaken(Component c)
		{
			c.awoken = true;
			Placeholders.Fill(c);
			Call(c, "Awake", null);
			if (!c.isDestroyed && !c.enabledNotified && IsEnabled(c) && c.gameObject.activeInHierarchy)
			{
				c.enabledNotified = true;
				Call(c, "OnEnable", null);
			}
		}

		// Runs a change of active flags or parents and then the Awake/OnEnable/OnDisable it causes.
		internal static void ChangeActive(GameObject root, Action change)
		{
			var tree = new List<GameObject>();
			CollectTree(root.transform, tree);
			var before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			change();
			if (root.isAsset) return;
			for (int i = 0; i < tree.Count; i++)
			{
				var go = tree[i];
				if (go.isDestroyed) continue;
				bool after = go.activeInHierarchy;
				if (before[i] == after) continue;
				foreach (var c in go.components.ToArray())
				{
					// (an earlier OnEnable/OnDisable may have switched the object back)
					if (c.isDestroyed || go.activeInHierarchy != after) continue;
					if (after)
					{
						if (deferAwake > 0) continue;
						if (!c.awoken) Awaken(c);
						else if (IsEnabled(c) && !c.enabledNotified)
						{
							c.enabledNotified = true;
							Call(c, "OnEnable", null);
						}
					}
					else
					{
						if (c is MonoBehaviour mb) StopRoutines(mb, r => true);
						if (c.enabledNotified)
						{
							c.enabledNotified = false;
							Call(c, "OnDisable", null);
						}
					}
				}
			}
		}

		static void CollectTree(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (var c in t.children.ToArray()) CollectTree(c, into);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var go = b.gameObject;
			if (go == null || b.isDestroyed || !go.activeInHierarchy || go.isAsset || deferAwake > 0) return;
			if (b.enabledFlag && !b.enabledNotified)
			{
				if (!b.awoken) { Awaken(b); return; }
				b.enabledNotified = true;
				Call(b, "OnEnable", null);
			}
			else if (!b.enabledFlag && b.enabledNotified)
			{
				b.enabledNotified = false;
				Call(b, "OnDisable", null);
			}
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj)
		{
			destroyQueue.Add(obj);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			timedDestroys.Add((obj, Time.timeAsDouble + t));
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.isDestroyed) return;
			if (obj is GameObject go)
			{
				var tree = new List<GameObject>();
				CollectTree(go.transform, tree);
				bool wasActive = go.activeInHierarchy;
				if (wasActive)
					foreach (var g in tree)
						foreach (var c in g.components.ToArray())
							if (c.enabledNotified && !c.isDestroyed) { c.enabledNotified = false; Call(c, "OnDisable", null); }
				foreach (var g in tree)
					foreach (var c in g.components.ToArray())
						if (c.awoken && !c.isDestroyed) Call(c, "OnDestroy", null);
				go.transform.parent?.children.Remove(go.transform);
				foreach (var g in tree) MarkGone(g);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
					return;
				}
				if (comp.enabledNotified) { comp.enabledNotified = false; Call(comp, "OnDisable", null); }
				if (comp.awoken) Call(comp, "OnDestroy", null);
				comp.isDestroyed = true;
				comp.gameObject?.components.Remove(comp);
				scripts.Remove(comp);
				Forget(comp);
			}
			else
			{
				obj.isDestroyed = true;
			}
		}

		static void MarkGone(GameObject go)
		{
			go.isDestroyed = true;
			foreach (var c in go.components)
			{
				c.isDestroyed = true;
				Forget(c);
			}
			objects.Remove(go);
			scripts.RemoveAll(c => c.gameObject == go);
		}

		static void Forget(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				StopRoutines(mb, r => true);
				invokes.RemoveAll(i => i.owner == mb);
			}
		}

		// ---- the frame's calls ----

		static void RunStarts()
		{
			for (int pass = 0; pass < 16; pass++)
			{
				bool any = false;
				foreach (var c in scripts.ToArray())
				{
					if (c.started || !c.awoken || c.isDestroyed || !IsEnabled(c) || !c.gameObject.activeInHierarchy) continue;
					c.started = true;
					any = true;
					Call(c, "Start", null);
				}
				if (!any) break;
			}
		}

		static void CallAll(string message)
		{
			foreach (var c in scripts.ToArray())
			{
				if (!c.started || c.isDestroyed || !IsEnabled(c) || !c.gameObject.activeInHierarchy) continue;
				Call(c, message, null);
			}
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLoad(int index, bool async, string name = null)
		{
			if (!scenes.ContainsKey(index))
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return new AsyncOperation { done = true };
			}
			pendingLevel = index;
			pendingLoadOp = new AsyncOperation();
			if (!inFrame && !async) DoPendingLoad();
			return pendingLoadOp;
		}

		internal static int SceneIndex(string name)
		{
			foreach (var kv in scenes)
				if (kv.Value.name == name) return kv.Key;
			return -1;
		}

		static void DoPendingLoad()
		{
			int index = pendingLevel;
			var op = pendingLoadOp;
			pendingLevel = -1;
			pendingLoadOp = null;
			if (!scenes.TryGetValue(index, out var scene))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				if (op != null) op.done = true;
				return;
			}
			foreach (var go in objects.ToArray())
				if (!go.isDestroyed && !go.isAsset && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			LoadedLevel = index;
			LoadedLevelName = scene.name;
			Time.LevelLoaded();
			BuildObjects(scene.build);
			foreach (var go in LiveObjects())
				if (go.activeInHierarchy) Deliver(go, "OnLevelWasLoaded", index);
			if (op != null) op.done = true;
		}

		// Runs 'build' as a scene file loads: the objects it makes are awoken (Awake, OnEnable) only
		// when it is done, so it can set their fields first, as the scene would have.
		public static void BuildObjects(Action build)
		{
			var before = new HashSet<Component>(scripts);
			deferAwake++;
			try { Guard(build); }
			finally { deferAwake--; }
			// The scene's objects carry their inspector values whether active or not (an inactive
			// one wakes later, when first shown).
			foreach (var c in scripts.ToArray())
				if (!before.Contains(c) && !c.awoken && !c.isDestroyed && !c.gameObject.activeInHierarchy) Placeholders.Fill(c);
			if (deferAwake > 0) return;
			foreach (var c in scripts.ToArray())
				if (!c.awoken && !c.isDestroyed && c.gameObject.activeInHierarchy) Awaken(c);
		}

		// ---- next-frame work (answers from the phone) ----

		internal static void AtNextFrame(Action a) => nextFrame.Add(a);

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			found = list.ToArray();
			methodCache[(type, name)] = found;
			return found;
		}

		static MethodInfo Pick(MethodInfo[] methods, object arg, bool withArg)
		{
			MethodInfo none = null, one = null;
			foreach (var m in methods)
			{
				var ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				Type pt = ps[0].ParameterType;
				bool fits = arg == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(arg);
				if (fits && one == null) one = m;
			}
			if (withArg) return one ?? none;
			return none ?? one;
		}

		// Calls the method of that name on the component; false if it has none.
		internal static bool Call(Component c, string name, object arg) => Call(c, name, arg, arg != null);

		static bool Call(Component c, string name, object arg, bool withArg)
		{
			var m = Pick(Methods(c.GetType(), name), arg, withArg);
			if (m == null) return false;
			object result = Invoke(c, m, arg);
			if (result is IEnumerator e && c is MonoBehaviour mb && !c.isDestroyed) StartRoutine(mb, e, name);
			return true;
		}

		// For StartCoroutine("Name", arg): the method's return value.
		internal static object CallByName(Component c, string name, object arg, bool withArg)
		{
			var m = Pick(Methods(c.GetType(), name), arg, withArg && arg != null);
			return m == null ? null : Invoke(c, m, arg);
		}

		static object Invoke(Component c, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
		}

		// Sends a message to every component of the object (SendMessage).
		internal static bool Deliver(GameObject go, string name, object arg)
		{
			if (go == null || go.isDestroyed) return false;
			bool received = false;
			foreach (var c in go.components.ToArray())
				if (!c.isDestroyed && !(c is Transform)) received |= Call(c, name, arg);
			return received;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Report(e); }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var c = new Coroutine(owner, routine, methodName);
			if (routine == null || owner.isDestroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			Resume(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (var c in routines.ToArray())
				if (c.owner == owner && which(c)) { c.done = true; routines.Remove(c); }
		}

		static bool IsReady(Coroutine c)
		{
			if (c.lastFrame >= Time.frameCount) return false;
			switch (c.waitingFor)
			{
				case null: return true;
				case WaitForSeconds _: return Time.timeAsDouble + 1e-5 >= c.resumeTime;
				case Coroutine other: return other.done;
				case WWW w: return w.isDone;
				case AsyncOperation op: return op.isDone;
				case WaitForEndOfFrame _: return false;
				default: return true;
			}
		}

		static void ResumeRoutines(Predicate<Coroutine> ready)
		{
			foreach (var c in routines.ToArray())
				if (!c.done && ready(c)) Resume(c);
		}

		static void Resume(Coroutine c)
		{
			if (c.done) return;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (c.done) return; // stopped while running
			if (!more)
			{
				Finish(c);
				return;
			}
			c.lastFrame = Time.frameCount;
			object y = c.routine.Current;
			if (y is IEnumerator nested) y = StartRoutine(c.owner, nested, null);
			if (y is Coroutine other && other.done) y = null;
			c.waitingFor = y;
			if (y is WaitForSeconds w) c.resumeTime = Time.timeAsDouble + w.seconds;
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
			// A coroutine waiting for this one goes on at once.
			foreach (var r in routines.ToArray())
				if (!r.done && r.waitingFor == c)
				{
					r.waitingFor = null;
					r.lastFrame = -1;
					Resume(r);
				}
		}

		// ---- Invoke timers ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.timeAsDouble + Math.Max(0f, time), repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.timeAsDouble + 1e-5 < i.due) continue;
				if (i.owner.isDestroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.due += i.repeat;
				else invokes.Remove(i);
				if (!Call(i.owner, i.method, null, false))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Action<Transform> place)
		{
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = original.CloneAsset();
				copy.isDestroyed = false;
				copy.destroyPending = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component src, Component dst)>();
			GameObject root = CloneTree(srcGo.transform, null, map, pairs);
			root.name = srcGo.name + "(Clone)";
			root.transform.localPosition = srcGo.transform.position;
			root.transform.localRotation = srcGo.transform.rotation;
			foreach (var (src, dst) in pairs) Placeholders.CopyFields(src, dst, map);
			place?.Invoke(root.transform);
			bool active = srcGo.activeSelf;
			ChangeActive(root, () => root.activeSelfFlag = active);
			return map[original];
		}

		static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var sgo = src.gameObject;
			var go = new GameObject(sgo.name)
			{
				tag = sgo.tag,
				layer = sgo.layer,
				isPlaceholder = sgo.isPlaceholder,
			};
			// The root stays inactive until the whole copy is made; children keep their own flags.
			go.activeSelfFlag = parent == null ? false : sgo.activeSelfFlag;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.localPosition;
			go.transform.localRotation = src.localRotation;
			go.transform.localScale = src.localScale;
			map[sgo] = go;
			map[src] = go.transform;
			foreach (var c in sgo.components)
			{
				if (c is Transform || c.isDestroyed) continue;
				var copy = AttachNew(go, c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in src.children.ToArray())
				if (!child.isDestroyed) CloneTree(child, go.transform, map, pairs);
			return go;
		}
	}
}
