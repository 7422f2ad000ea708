// Stand-in for NGUI's TweenPosition (NGUI library, not available here): moves the object's local
// position from `from` to `to` (see UITweener for the timing).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	public override void SetStartToCurrentValue()
	{
		from = transform.localPosition;
	}

	// Tweens the object from where it is now to `pos` over `duration` seconds.
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.EndIfInstant();
		return comp;
	}
}
