// Stand-in for UnityEngine's Physics, RaycastHit, Collision and LayerMask (Unity engine, not
// available here). Plain: colliders are world boxes (see Collider). Once a frame, after LateUpdate,
// every moving collider (a CharacterController, or one with a Rigidbody) is checked against the
// others over the path it moved since the last check: a new overlap with a trigger sends
// OnTriggerEnter(Collider) to the scripts of both objects (OnTriggerExit when it ends); a rigidbody's
// new overlap with a solid collider sends OnCollisionEnter(Collision) to both. Raycasts hit the
// boxes and honour layer masks. (The controller's own solid hits come from CharacterController.Move.)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public Vector3 relativeVelocity { get; internal set; }
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then the ones the game names (8 holds the walls its raycasts test).
		static readonly string[] names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Wall", "NGUI", "Shoes", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
		};

		public int value { get; set; }

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(names, layerName);
		}

		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// Pairs (mover, other) overlapping at the last check, by the two colliders.
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static IEnumerable<Collider> LiveColliders()
		{
			foreach (var go in EngineHost.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.GetComponents<Collider>())
					if (c.IsLive) yield return c;
			}
		}

		// ---- raycasts ----

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, direction, distance, layerMask, out _);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(origin, direction, distance, layerMask, out hitInfo);

		public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(ray.origin, ray.direction, distance, layerMask, out _);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
			=> Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);

		static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return false;
			bool found = false;
			foreach (var c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.WorldBox(out Vector3 min, out Vector3 max);
				if (!RayBox(origin, dir, min, max, out float t, out Vector3 normal) || t > distance) continue;
				if (found && t >= hitInfo.distance) continue;
				found = true;
				hitInfo = new RaycastHit { collider = c, distance = t, point = origin + dir * t, normal = normal };
			}
			return found;
		}

		// Slab test: the entry distance along the ray (0 when it starts inside) and the face normal.
		static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			int axisHit = -1;
			float sign = 0f;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) { tEnter = 0f; normal = default(Vector3); return false; }
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				float s = -1f;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1f; }
				if (t1 > tmin) { tmin = t1; axisHit = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) { tEnter = 0f; normal = default(Vector3); return false; }
			}
			tEnter = tmin;
			normal = axisHit < 0 ? -d : new Vector3(axisHit == 0 ? sign : 0f, axisHit == 1 ? sign : 0f, axisHit == 2 ? sign : 0f);
			return true;
		}

		// ---- contacts (EngineHost, once a frame) ----

		internal static void CheckContacts()
		{
			var colliders = new List<Collider>(LiveColliders());
			var now = new Dictionary<(Collider, Collider), bool>();
			foreach (var mover in colliders)
			{
				if (!(mover is CharacterController) && mover.attachedRigidbody == null) continue;
				Vector3 pos = mover.transform.position;
				mover.WorldBoxAt(pos, out Vector3 min, out Vector3 max);
				if (mover.sweptFrom.HasValue)
				{
					mover.WorldBoxAt(mover.sweptFrom.Value, out Vector3 pmin, out Vector3 pmax);
					min = new Vector3(Math.Min(min.x, pmin.x), Math.Min(min.y, pmin.y), Math.Min(min.z, pmin.z));
					max = new Vector3(Math.Max(max.x, pmax.x), Math.Max(max.y, pmax.y), Math.Max(max.z, pmax.z));
				}
				mover.sweptFrom = pos;
				foreach (var other in colliders)
				{
					if (other == mover || other.gameObject == mover.gameObject) continue;
					bool trigger = mover.isTrigger || other.isTrigger;
					// A controller's solid hits are Move's; two bodies' pair is counted once.
					if (!trigger && mover is CharacterController) continue;
					if (now.ContainsKey((other, mover))) continue;
					other.WorldBox(out Vector3 omin, out Vector3 omax);
					if (min.x < omax.x && max.x > omin.x && min.y < omax.y && max.y > omin.y && min.z < omax.z && max.z > omin.z)
						now[(mover, other)] = trigger;
				}
			}
			foreach (var kv in now)
			{
				if (touching.ContainsKey(kv.Key) || touching.ContainsKey((kv.Key.Item2, kv.Key.Item1))) continue;
				var (a, b) = kv.Key;
				if (kv.Value) Both(a, b, "OnTriggerEnter", b, a);
				else
				{
					Vector3 va = a.attachedRigidbody != null ? a.attachedRigidbody.velocity : default(Vector3);
					Vector3 vb = b.attachedRigidbody != null ? b.attachedRigidbody.velocity : default(Vector3);
					Both(a, b, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb }, new Collision { collider = a, relativeVelocity = vb - va });
				}
			}
			foreach (var kv in touching)
			{
				if (now.ContainsKey(kv.Key) || now.ContainsKey((kv.Key.Item2, kv.Key.Item1))) continue;
				var (a, b) = kv.Key;
				if (!a.IsLive || !b.IsLive) continue;
				if (kv.Value) Both(a, b, "OnTriggerExit", b, a);
				else Both(a, b, "OnCollisionExit", new Collision { collider = b }, new Collision { collider = a });
			}
			touching = now;
		}

		static void Both(Collider a, Collider b, string message, object toA, object toB)
		{
			if (a.IsLive) EngineHost.Deliver(a.gameObject, message, toA);
			if (b.IsLive) EngineHost.Deliver(b.gameObject, message, toB);
		}

		internal static void Reset()
		{
			touching = new Dictionary<(Collider, Collider), bool>();
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}
}
