// Stand-in for UnityEngine's GameObject (Unity engine, not available here): a named node that
// carries components, with active flags, tag and layer. Activation runs Awake/OnEnable/OnDisable
// through EngineHost; messages are delivered by method name with reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		// A blank stand-in for missing scene or prefab content: GetComponent adds what is asked for.
		internal bool isPlaceholder;
		// A prefab loaded with Resources.Load: not in the scene, never awake; Instantiate copies it.
		internal bool isAsset;

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool isStatic { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			base.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			EngineHost.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}

		public GameObject gameObject => this;

		// ---- active state ----

		public bool activeSelf => activeSelfFlag;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfFlag) return false;
				return !isDestroyed && !transform.root.gameObject.isAsset;
			}
		}

		// Old API: reads whether the object is active in the scene; writes like SetActive.
		public bool active
		{
			get => activeInHierarchy;
			set => SetActive(value);
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			EngineHost.ChangeActive(this, () => activeSelfFlag = value);
		}

		public void SetActiveRecursively(bool state)
		{
			EngineHost.ChangeActive(this, () => SetFlagTree(transform, state));
		}

		static void SetFlagTree(Transform t, bool state)
		{
			t.gameObject.activeSelfFlag = state;
			foreach (var c in t.children) SetFlagTree(c, state);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		// ---- components ----

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType) => EngineHost.AddComponent(this, componentType);

		public Component AddComponent(string className)
		{
			Type t = EngineHost.FindType(className);
			return t == null ? null : AddComponent(t);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.isDestroyed && type.IsInstanceOfType(c)) return c;
			if (isPlaceholder && !isDestroyed && SceneAssembly(type))
			{
				// A blank object has what is asked of it (a plain box for "a collider").
				if (type == typeof(Collider)) type = typeof(BoxCollider);
				if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return AddComponent(type);
			}
			return null;
		}

		// What the missing scene art could carry: the engine's, NGUI's, the plug-ins' and the game's
		// own (Assembly-CSharp) components. A script of a module loaded at run time never was on it.
		static bool SceneAssembly(Type type)
		{
			string name = type.Assembly.GetName().Name;
			return name == "UnityEngine" || name == "NGUI" || name == "Plugins" || name == "Assembly-CSharp";
		}

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				if (!c.isDestroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (!c.isDestroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (var c in components)
				if (!c.isDestroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		public Component GetComponentInChildren(Type type)
		{
			var found = new List<Component>();
			Collect(transform, type, false, found, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<Component>();
			Collect(transform, typeof(T), includeInactive, found, false);
			var result = new T[found.Count];
			for (int i = 0; i < found.Count; i++) result[i] = (T)(object)found[i];
			return result;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var found = new List<Component>();
			Collect(transform, type, includeInactive, found, false);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var c in t.gameObject.components)
					if (!c.isDestroyed && c is T r) return r;
			}
			return default(T);
		}

		static void Collect(Transform t, Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			var go = t.gameObject;
			if (go.isDestroyed || (!includeInactive && !go.activeInHierarchy)) return;
			foreach (var c in go.components)
			{
				if (c.isDestroyed || !type.IsInstanceOfType(c)) continue;
				found.Add(c);
				if (firstOnly) return;
			}
			foreach (var child in t.children.ToArray())
			{
				Collect(child, type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		// ---- shortcuts of the old API ----

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		// ---- messages ----

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// As in Unity, messages are not sent to inactive objects.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && EngineHost.Deliver(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = Broadcast(transform, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}

		static bool Broadcast(Transform t, string methodName, object parameter)
		{
			if (!t.gameObject.activeInHierarchy) return false;
			bool received = EngineHost.Deliver(t.gameObject, methodName, parameter);
			foreach (var child in t.children.ToArray())
				received |= Broadcast(child, methodName, parameter);
			return received;
		}

		public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) received |= EngineHost.Deliver(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver! (" + name + ")");
		}

		// ---- finding ----

		// By name among active objects, or by "root/child/..." path.
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string rootName = cut < 0 ? path : path.Substring(0, cut);
				foreach (var go in EngineHost.LiveObjects())
				{
					if (go.transform.parent != null || go.name != rootName || !go.activeInHierarchy) continue;
					if (cut < 0) return go;
					Transform t = go.transform.FindExisting(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var go in EngineHost.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in EngineHost.LiveObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in EngineHost.LiveObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}
}
