// Stand-in for NGUI's SpringPanel (NGUI library, not available here): while enabled, springs the
// object's local position towards `target` each frame (the same share of the remaining distance
// per unit of time, ignoring the time scale), moving the panel's clip rectangle the other way so
// the clipped view stays put, and switches itself off on arrival.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;

	const float strength = 10f;
	float mThreshold;
	Vector3 mThresholdTarget;

	void OnEnable()
	{
		mThreshold = 0f;
	}

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		// Arrival is when the distance left is a tiny share of the distance at the start.
		if (mThreshold == 0f || mThresholdTarget != target)
		{
			mThresholdTarget = target;
			mThreshold = (target - before).sqrMagnitude * 0.00001f;
		}

		// NGUI's spring: per millisecond, 0.001 × strength of the remaining distance.
		float dt = Mathf.Min(Time.unscaledDeltaTime, 1f);
		int ms = Mathf.RoundToInt(dt * 1000f);
		float share = 1f - (float)System.Math.Pow(1f - 0.001f * strength, ms);
		Vector3 after = Vector3.Lerp(before, target, share);

		bool arrived = (after - target).sqrMagnitude <= mThreshold;
		if (arrived) after = target;
		t.localPosition = after;

		UIPanel panel = NGUITools.GetOwn<UIPanel>(gameObject);
		if (panel != null)
		{
			Vector3 moved = after - before;
			Vector4 clip = panel.clipRange;
			clip.x -= moved.x;
			clip.y -= moved.y;
			panel.clipRange = clip;
		}

		if (arrived) enabled = false;
	}
}
