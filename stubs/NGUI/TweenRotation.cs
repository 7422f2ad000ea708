// Stand-in for NGUI's TweenRotation (NGUI library, not available here): turns the object's local
// rotation from the Euler angles `from` to `to`, angle by angle (see UITweener for the timing).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(new Vector3(
			Mathf.Lerp(from.x, to.x, factor),
			Mathf.Lerp(from.y, to.y, factor),
			Mathf.Lerp(from.z, to.z, factor)));
	}

	public override void SetStartToCurrentValue()
	{
		from = transform.localRotation.eulerAngles;
	}

	// Tweens the object from its current rotation to `rot` over `duration` seconds.
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = go.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		comp.EndIfInstant();
		return comp;
	}
}
