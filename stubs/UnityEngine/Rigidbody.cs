// Stand-in for UnityEngine's Rigidbody and ForceMode (Unity engine, not available here): a body that
// falls with gravity and keeps its velocity (no bounce, no resting contact); isKinematic stops it.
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
					rb.transform.position += rb.velocity * dt;
				}
			}
		}
	}
}
