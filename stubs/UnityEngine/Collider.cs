// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider and CapsuleCollider (Unity engine,
// not available here): plain axis-aligned world boxes for overlaps (Physics.CheckContacts), the
// character controller's moves and raycasts. Rotation only turns the box corners (the box around
// them is used).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// Where the previous contact check saw a moving collider (Physics.CheckContacts sweeps from there).
		internal Vector3? sweptFrom;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var rb = t.gameObject.GetComponents<Rigidbody>();
					if (rb.Length > 0) return rb[0];
				}
				return null;
			}
		}

		// Taking part in physics now: enabled, on an active object.
		internal bool IsLive => !isDestroyed && enabled && gameObject.activeInHierarchy;

		// The world box of the collider where it is now (WorldBoxAt: with its transform at 'position').
		internal void WorldBox(out Vector3 min, out Vector3 max) => WorldBoxAt(transform.position, out min, out max);

		internal virtual void WorldBoxAt(Vector3 position, out Vector3 min, out Vector3 max)
		{
			min = position;
			max = position;
		}

		// Corners of a local box (center, size) through the transform, shifted to 'position'.
		internal void BoxCorners(Vector3 center, Vector3 size, Vector3 position, out Vector3 min, out Vector3 max)
		{
			Vector3 shift = position - transform.position;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				var local = new Vector3(
					center.x + ((i & 1) == 0 ? -0.5f : 0.5f) * size.x,
					center.y + ((i & 2) == 0 ? -0.5f : 0.5f) * size.y,
					center.z + ((i & 4) == 0 ? -0.5f : 0.5f) * size.z);
				Vector3 w = transform.TransformPoint(local) + shift;
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
		}

		internal float MaxScale
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		internal override void WorldBoxAt(Vector3 position, out Vector3 min, out Vector3 max) => BoxCorners(center, size, position, out min, out max);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal override void WorldBoxAt(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center) + (position - transform.position);
			float r = radius * MaxScale;
			min = new Vector3(c.x - r, c.y - r, c.z - r);
			max = new Vector3(c.x + r, c.y + r, c.z + r);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		// 0: x, 1: y, 2: z.
		public int direction { get; set; } = 1;

		internal override void WorldBoxAt(Vector3 position, out Vector3 min, out Vector3 max)
		{
			float along = Math.Max(height, 2f * radius);
			var size = new Vector3(direction == 0 ? along : 2f * radius, direction == 1 ? along : 2f * radius, direction == 2 ? along : 2f * radius);
			BoxCorners(center, size, position, out min, out max);
		}
	}
}
