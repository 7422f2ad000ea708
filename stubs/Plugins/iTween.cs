// Stand-in for iTween (outside code, not available here): MoveTo adds a tween component to the
// target that moves it over time on the player loop, to a "position" or along a "path" of
// Transforms (a Catmull-Rom curve through them), then sends "oncomplete" with
// "oncompleteparams" to "oncompletetarget" (default: the target) and removes itself.
// Argument keys are read case-insensitively, as iTween does; "time" defaults to 1 second,
// "speed" (units per second) replaces it, the ease defaults to easeOutExpo.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutExpo,
		linear,
	}

	Hashtable args;
	bool stopped;
	bool isLocal;
	float time;
	float elapsed;
	EaseType ease;
	Vector3 from;
	Vector3 to;
	Vector3[] curve; // control points of the path, null for a move to "position"

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash needs key and value pairs");
			return table;
		}
		for (int i = 0; i < args.Length; i += 2)
			table.Add(args[i], args[i + 1]);
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var unified = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
			unified[e.Key.ToString().ToLowerInvariant()] = e.Value;

		// A new move replaces a move still running on the same object.
		foreach (iTween running in target.GetComponents<iTween>())
		{
			running.stopped = true;
			Destroy(running);
		}
		target.AddComponent<iTween>().args = unified;
	}

	// Editor gizmos (called from OnDrawGizmos): nothing is drawn here.
	public static void DrawLine(Transform[] line, Color color) { }

	public static void DrawPath(Transform[] path, Color color) { }

	void Start()
	{
		if (args == null || stopped)
			return;
		isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		ease = ReadEase(args["easetype"]);
		Vector3 current = isLocal ? transform.localPosition : transform.position;

		float length;
		var path = args["path"] as Transform[];
		if (path != null)
		{
			bool moveToPath = !args.ContainsKey("movetopath") || (bool)args["movetopath"];
			int offset = moveToPath ? 1 : 0;
			var points = new Vector3[path.Length + offset];
			if (moveToPath)
				points[0] = current;
			for (int i = 0; i < path.Length; i++)
				points[i + offset] = isLocal ? path[i].localPosition : path[i].position;
			from = points[0];
			to = points[points.Length - 1];
			curve = ControlPoints(points);
			length = CurveLength(curve, points.Length);
		}
		else
		{
			from = current;
			to = (Vector3)args["position"];
			length = Vector3.Distance(from, to);
		}

		if (args.ContainsKey("speed"))
			time = length / Convert.ToSingle(args["speed"]);
		else if (args.ContainsKey("time"))
			time = Convert.ToSingle(args["time"]);
		else
			time = 1f;
	}

	void Update()
	{
		if (args == null || stopped)
			return;
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		if (t >= 1f)
		{
			Place(to);
			Finish();
			return;
		}
		float eased = Ease(t);
		Place(curve != null ? PointOnCurve(curve, eased) : from + (to - from) * eased);
	}

	void Place(Vector3 p)
	{
		if (isLocal)
			transform.localPosition = p;
		else
			transform.position = p;
	}

	void Finish()
	{
		stopped = true;
		var method = args["oncomplete"] as string;
		if (method != null)
		{
			var receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}

	static EaseType ReadEase(object value)
	{
		if (value is EaseType e)
			return e;
		if (value is string s && Enum.TryParse(s, true, out EaseType parsed))
			return parsed;
		return EaseType.easeOutExpo;
	}

	float Ease(float t)
	{
		if (ease == EaseType.linear)
			return t;
		return 1f - (float)Math.Pow(2, -10 * t); // easeOutExpo
	}

	// The path points with one extra point mirrored past each end, so the curve passes
	// through every point of the path.
	static Vector3[] ControlPoints(Vector3[] points)
	{
		int n = points.Length;
		var c = new Vector3[n + 2];
		Array.Copy(points, 0, c, 1, n);
		Vector3 beforeFirst = n > 1 ? points[0] - (points[1] - points[0]) : points[0];
		Vector3 afterLast = n > 1 ? points[n - 1] + (points[n - 1] - points[n - 2]) : points[0];
		c[0] = beforeFirst;
		c[n + 1] = afterLast;
		return c;
	}

	// Catmull-Rom point at t (0..1) over the whole curve.
	static Vector3 PointOnCurve(Vector3[] c, float t)
	{
		int sections = c.Length - 3;
		if (sections < 1)
			return c[1];
		int i = Math.Min((int)Math.Floor(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = c[i], b = c[i + 1], d = c[i + 2], e = c[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * d + e) * (u * u * u)
			+ (2f * a - 5f * b + 4f * d - e) * (u * u)
			+ (-a + d) * u
			+ 2f * b);
	}

	static float CurveLength(Vector3[] c, int pointCount)
	{
		int steps = pointCount * 20;
		float length = 0f;
		Vector3 prev = PointOnCurve(c, 0f);
		for (int i = 1; i <= steps; i++)
		{
			Vector3 next = PointOnCurve(c, (float)i / steps);
			length += Vector3.Distance(prev, next);
			prev = next;
		}
		return length;
	}
}
