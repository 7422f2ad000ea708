// Stand-in for UnityEngine's Rigidbody and ForceMode (Unity engine, not available here): a body that
// falls with gravity and keeps its velocity (no bounce); falling onto the top of a solid collider it
// comes to rest there, just touching it (its downward speed stops); isKinematic stops it.
// Its colliders take part in trigger and collision messages (Physics.CheckContacts).
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2,
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);

		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / m); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / m; break;
				default: velocity += force; break;
			}
		}

		// One physics step for every free body (EngineHost, after FixedUpdate).
		internal static void SimulateAll(float dt)
		{
			foreach (var go in EngineHost.AllObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var rb in go.GetComponents<Rigidbody>())
				{
					if (rb.isKinematic) continue;
					if (rb.useGravity) rb.velocity += Physics.gravity * dt;
					if (rb.drag > 0f) rb.velocity *= System.Math.Max(0f, 1f - rb.drag * dt);
					Vector3 from = rb.transform.position;
					rb.transform.position += rb.velocity * dt;
					if (rb.velocity.y < 0f) Land(rb, from);
				}
			}
		}

		// Stops a falling body on the top of the highest solid collider its own colliders reached in this step.
		static void Land(Rigidbody rb, Vector3 from)
		{
			const float Touch = 0.01f;
			float rise = 0f;
			foreach (var own in rb.GetComponents<Collider>())
			{
				if (!own.IsLive || own.isTrigger) continue;
				own.WorldBoxAt(from, out Vector3 pmin, out _);
				own.WorldBox(out Vector3 min, out Vector3 max);
				foreach (var other in Physics.LiveColliders())
				{
					if (other.isTrigger || other.transform.IsChildOf(rb.transform)) continue;
					other.WorldBox(out Vector3 omin, out Vector3 omax);
					bool over = min.x < omax.x && max.x > omin.x && min.z < omax.z && max.z > omin.z;
					if (over && pmin.y >= omax.y - Touch && min.y < omax.y - Touch)
						rise = System.Math.Max(rise, omax.y - Touch - min.y);
				}
			}
			if (rise <= 0f) return;
			rb.transform.position += new Vector3(0f, rise, 0f);
			rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
		}
	}
}
