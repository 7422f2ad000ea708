// Stand-in for UnityEngine's CharacterController, CollisionFlags and ControllerColliderHit (Unity
// engine, not available here). An upright capsule (kept as its box) that Move() carries through the
// scene, plainly: a solid collider in the way stops the sideways part of the move (Sides), one below
// is landed on (Below), one above stops a rise (Above); with none under it, it falls.
// Each solid collider touched is reported to the controller's scripts with OnControllerColliderHit,
// as Unity does during Move.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4,
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
	}

	public class CharacterController : Collider
	{
		const float Skin = 0.01f;

		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public bool detectCollisions { get; set; } = true;

		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		internal override void WorldBoxAt(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float h = Math.Max(height * Math.Abs(s.y), 2f * r) / 2f;
			Vector3 c = position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			min = new Vector3(c.x - r, c.y - h, c.z - r);
			max = new Vector3(c.x + r, c.y + h, c.z + r);
		}

		public CollisionFlags Move(Vector3 motion)
		{
			if (!IsLive) return CollisionFlags.None;
			Vector3 start = transform.position;
			Vector3 target = start + motion;
			var flags = CollisionFlags.None;
			var hits = new List<ControllerColliderHit>();
			WorldBoxAt(start, out Vector3 smin, out Vector3 smax);

			foreach (var other in Physics.LiveColliders())
			{
				if (other == this || other.isTrigger || other.transform.IsChildOf(transform)) continue;
				other.WorldBox(out Vector3 omin, out Vector3 omax);
				Vector3 d = target - start;
				Vector3 tmin = smin + d, tmax = smax + d;
				// The box swept from start to target.
				Vector3 wmin = Min(smin, tmin), wmax = Max(smax, tmax);
				if (!(wmin.x < omax.x && wmax.x > omin.x && wmin.y < omax.y && wmax.y > omin.y && wmin.z < omax.z && wmax.z > omin.z))
					continue;
				var hit = new ControllerColliderHit { controller = this, collider = other, moveDirection = motion.normalized, moveLength = motion.magnitude };
				if (motion.y <= 0f && smin.y >= omax.y - Skin)
				{
					target.y += omax.y - tmin.y;
					flags |= CollisionFlags.Below;
					hit.normal = new Vector3(0f, 1f, 0f);
					hit.point = new Vector3(target.x, omax.y, target.z);
				}
				else if (motion.y > 0f && smax.y <= omin.y + Skin)
				{
					target.y -= tmax.y - omin.y;
					flags |= CollisionFlags.Above;
					hit.normal = new Vector3(0f, -1f, 0f);
					hit.point = new Vector3(target.x, omin.y, target.z);
				}
				else
				{
					target.x = start.x;
					target.z = start.z;
					flags |= CollisionFlags.Sides;
					Vector3 away = start - (omin + omax) * 0.5f;
					away.y = 0f;
					hit.normal = away.normalized;
					hit.point = new Vector3(Math.Max(omin.x, Math.Min(start.x, omax.x)), start.y, Math.Max(omin.z, Math.Min(start.z, omax.z)));
				}
				hits.Add(hit);
			}

			transform.position = target;
			float dt = Time.deltaTime;
			velocity = dt > 0f ? (target - start) / dt : new Vector3(0f, 0f, 0f);
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			foreach (var hit in hits)
				if (!isDestroyed) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			return flags;
		}

		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			Move(new Vector3(speed.x, 0f, speed.z) * dt + Physics.gravity * dt * dt);
			return isGrounded;
		}

		static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
		static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
	}
}
