using UnityEngine;

/// <summary>
/// A path through the child nodes of this object, taken in sibling order: a Catmull-Rom curve
/// through the node positions that takes Duration seconds from start to end. Each stretch
/// between two nodes gets time in proportion to its length, so the path is run at an even speed
/// and points at even percents lie at even distances. Node positions are read at each call, so a
/// road piece moved by the pool is followed where it now stands.
/// </summary>
public class SplineController : MonoBehaviour
{
	public float Duration = 10f;
	// NODE turns with the nodes' own rotations; TANGENT looks along the curve.
	public eOrientationMode OrientationMode = eOrientationMode.NODE;
	// ONCE holds the end points outside 0..Duration; LOOP starts over.
	public eWrapMode WrapMode = eWrapMode.ONCE;
	// AUTO passes every node; AUTOCLOSED also runs from the last node back to the first; EXPLICIT
	// only bends toward the first and last nodes and runs from the second to the next-to-last.
	public eEndPointsMode EndPointsMode = eEndPointsMode.AUTO;

	private Transform[] nodes;
	private float[] keyTimes;	// time at each key node: 0 at the first, Duration at the last
	private int firstKey;		// index in nodes of the first node the curve passes
	private bool closed;

	/// <summary>
	/// Gathers the child nodes and times the path. Without force, a path already set up is kept.
	/// </summary>
	public void Setup(bool force)
	{
		if (nodes != null && !force) return;

		int count = transform.childCount;
		nodes = new Transform[count];
		for (int i = 0; i < count; i++)
			nodes[i] = transform.GetChild(i);

		closed = EndPointsMode == eEndPointsMode.AUTOCLOSED && count > 1;
		bool isExplicit = EndPointsMode == eEndPointsMode.EXPLICIT && count >= 4;
		firstKey = isExplicit ? 1 : 0;
		int segments = closed ? count : (isExplicit ? count - 3 : count - 1);

		keyTimes = new float[Mathf.Max(segments, 0) + 1];
		float total = 0;
		for (int k = 0; k < segments; k++)
		{
			total += Vector3.Distance(Node(k).position, Node(k + 1).position);
			keyTimes[k + 1] = total;
		}
		for (int k = 1; k <= segments; k++)
			keyTimes[k] = total > 0 ? keyTimes[k] / total * Duration : Duration * k / segments;
	}

	public Vector3 getPointAtTime(float t)
	{
		float u;
		int k = Locate(t, out u);
		if (k < 0) return nodes.Length > 0 ? nodes[0].position : transform.position;

		Vector3 p0 = Node(k - 1).position, p1 = Node(k).position, p2 = Node(k + 1).position, p3 = Node(k + 2).position;
		return 0.5f * ((2 * p1) + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
	}

	public Quaternion getQuaternionAtTime(float t)
	{
		float u;
		int k = Locate(t, out u);
		if (k < 0) return nodes.Length > 0 ? nodes[0].rotation : transform.rotation;

		if (OrientationMode == eOrientationMode.TANGENT)
		{
			Vector3 p0 = Node(k - 1).position, p1 = Node(k).position, p2 = Node(k + 1).position, p3 = Node(k + 2).position;
			Vector3 tangent = 0.5f * ((p2 - p0) + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (2 * u) + (3 * p1 - p0 - 3 * p2 + p3) * (3 * u * u));
			if (tangent.sqrMagnitude > 0) return Quaternion.LookRotation(tangent);
		}
		return Quaternion.Slerp(Node(k).rotation, Node(k + 1).rotation, u);
	}

	public Vector3 getPointAtPercent(float percent)
	{
		return getPointAtTime(percent * Duration);
	}

	public Quaternion getQuaternionAtPercent(float percent)
	{
		return getQuaternionAtTime(percent * Duration);
	}

	/// <summary>
	/// The stretch that time t falls in (-1 when the path has no stretch), and how far along it
	/// t is, from 0 to 1. Sets the path up on first use.
	/// </summary>
	private int Locate(float t, out float u)
	{
		Setup(false);
		u = 0;
		int segments = keyTimes.Length - 1;
		if (segments < 1) return -1;

		if (WrapMode == eWrapMode.LOOP && Duration > 0)
			t -= Mathf.Floor(t / Duration) * Duration;
		t = Mathf.Clamp(t, 0, Duration);

		int k = 0;
		while (k < segments - 1 && t > keyTimes[k + 1]) k++;
		float span = keyTimes[k + 1] - keyTimes[k];
		u = span > 0 ? (t - keyTimes[k]) / span : 0;
		return k;
	}

	/// <summary>
	/// Key node k, counted from the first node the curve passes. Past the ends it wraps round on
	/// a closed path, else it stays on the end node (AUTO) or reaches the outer control node
	/// (EXPLICIT).
	/// </summary>
	private Transform Node(int k)
	{
		int i = k + firstKey;
		int n = nodes.Length;
		if (closed) return nodes[((i % n) + n) % n];
		return nodes[Mathf.Clamp(i, 0, n - 1)];
	}
}
