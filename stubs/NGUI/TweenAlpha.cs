// Stand-in for NGUI's TweenAlpha (NGUI library, not available here): fades the alpha of the
// object's widget or panel (else of the first widget under it) from `from` to `to` (see UITweener
// for the timing).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;
	UIPanel mPanel;
	bool mFound;

	void FindTarget()
	{
		if (mFound) return;
		mFound = true;
		mWidget = NGUITools.GetOwn<UIWidget>(gameObject);
		if (mWidget == null) mPanel = NGUITools.GetOwn<UIPanel>(gameObject);
		if (mWidget == null && mPanel == null) mWidget = GetComponentInChildren<UIWidget>();
	}

	float value
	{
		get
		{
			FindTarget();
			if (mWidget != null) return mWidget.alpha;
			if (mPanel != null) return mPanel.alpha;
			return 1f;
		}
		set
		{
			FindTarget();
			if (mWidget != null) mWidget.alpha = value;
			else if (mPanel != null) mPanel.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public override void SetStartToCurrentValue()
	{
		from = value;
	}

	// Fades the object from its current alpha to `alpha` over `duration` seconds.
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.EndIfInstant();
		return comp;
	}
}
