// Stand-in for UnityEngine's Component (Unity engine, not available here): something attached to a
// GameObject. Its name, tag and lookups are those of its GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		// Player-loop bookkeeping (EngineHost): Awake done, Start done, OnEnable delivered.
		internal bool awoken, started, enabledNotified;

		internal virtual void Attach(GameObject go) { owner = go; }

		// After Instantiate copied this component's fields from the original (a hook for stand-in
		// components that hold state which must not be shared).
		internal virtual void OnCloned(Component source) { }

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;

		internal override string GetObjectName() => owner != null ? owner.name : base.GetObjectName();
		internal override void SetObjectName(string value) { if (owner != null) owner.name = value; else base.SetObjectName(value); }

		public string tag
		{
			get => owner.tag;
			set => owner.tag = value;
		}

		public bool CompareTag(string tag) => owner.tag == tag;

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public Component GetComponent(string type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public Component[] GetComponents(Type type) => owner.GetComponents(type);
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type type) => owner.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => owner.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

		// Shortcuts of the old API.
		public Rigidbody rigidbody => owner.rigidbody;
		public Collider collider => owner.collider;
		public Animation animation => owner.animation;
		public Renderer renderer => owner.renderer;
		public AudioSource audio => owner.audio;
		public ParticleSystem particleSystem => owner.particleSystem;

		// Old API: the GameObject's active flag.
		public bool active
		{
			get => owner.active;
			set => owner.active = value;
		}

		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => owner.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object parameter) => owner.BroadcastMessage(methodName, parameter);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => owner.BroadcastMessage(methodName, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => owner.BroadcastMessage(methodName, parameter, options);
		public void SendMessageUpwards(string methodName) => owner.SendMessageUpwards(methodName);
		public void SendMessageUpwards(string methodName, object value) => owner.SendMessageUpwards(methodName, value);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => owner.SendMessageUpwards(methodName, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => owner.SendMessageUpwards(methodName, value, options);
	}
}
