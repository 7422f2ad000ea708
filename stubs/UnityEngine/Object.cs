// Stand-in for UnityEngine's Object (Unity engine, not available here): the base of every engine
// object. A destroyed object compares equal to null, as in Unity. Destroy takes effect at the end
// of the frame; Instantiate copies a GameObject tree with its components' field values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares liveness; Equals/GetHashCode stay by reference
	public class Object
	{
		static int nextId = 1;
		int instanceId = nextId++;
		string objectName = "";

		// Set when the object is really gone (end of frame after Destroy).
		internal bool isDestroyed;
		// Destroy was called; the object goes at the end of the frame.
		internal bool destroyPending;

		public string name
		{
			get => GetObjectName();
			set => SetObjectName(value);
		}

		internal virtual string GetObjectName() => objectName;
		internal virtual void SetObjectName(string value) { objectName = value; }

		public int GetInstanceID() => instanceId;

		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool IsGone(Object o) => (object)o == null || o.isDestroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = IsGone(a), bGone = IsGone(b);
			if (aGone || bGone) return aGone && bGone;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsGone(o);

		// ---- destruction ----

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		public static void Destroy(Object obj, float t)
		{
			if (IsGone(obj)) return;
			if (t > 0f) { EngineHost.DestroyLater(obj, t); return; }
			if (obj.destroyPending) return;
			obj.destroyPending = true;
			EngineHost.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => EngineHost.DestroyNow(obj);

		public static void DestroyObject(Object obj) => Destroy(obj, 0f);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- copies ----

		public static Object Instantiate(Object original)
		{
			if (IsGone(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return EngineHost.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsGone(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return EngineHost.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		// A copy of a non-GameObject asset (material, texture...): its fields copied.
		internal virtual Object CloneAsset()
		{
			var copy = (Object)MemberwiseClone();
			copy.instanceId = nextId++;
			return copy;
		}

		// ---- finding ----

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in EngineHost.FindObjects(type, false)) return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object[] FindObjectsOfType(Type type) => EngineHost.FindObjects(type, false).ToArray();

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var o in EngineHost.FindObjects(typeof(T), false)) list.Add((T)o);
			return list.ToArray();
		}
	}
#pragma warning restore CS0660, CS0661
}
