// Stand-in for NGUI's UITweener (NGUI library, not available here): the base of the tweens. While
// enabled it moves a factor from 0 to 1 (or back) over `duration` seconds after `delay`, frame by
// frame in Update, and hands the factor to the tween (OnUpdate), which sets its value between
// `from` and `to`. A tween that plays once disables itself at the end and then runs its onFinished
// list. Tweens ignore the time scale, as NGUI's do by default.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	// Factor change per second; its sign is the direction of play.
	float AmountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	void Start()
	{
		Update();
	}

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		float time = Time.realtimeSinceStartup;

		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += AmountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		bool ended = duration == 0f || (mFactor > 1f && mAmountPerDelta > 0f) || (mFactor < 0f && mAmountPerDelta < 0f);
		if (style == Style.Once && ended)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	// Runs the finished list. Callbacks added while it runs go to a fresh list; the ones that ran
	// are kept after them for the next play.
	void Finish()
	{
		List<EventDelegate> ran = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(ran);
		foreach (EventDelegate del in ran) EventDelegate.Add(onFinished, del);
	}

	void OnDisable()
	{
		mStarted = false;
	}

	void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Makes the current value the start value.
	public virtual void SetStartToCurrentValue() { }

	// Plays from the current factor towards 1 (forward) or 0.
	public void Play(bool forward = true)
	{
		mAmountPerDelta = Mathf.Abs(AmountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	public void PlayForward()
	{
		Play(true);
	}

	// Back to the start of the current direction, showing the start value.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = AmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	// The finished list becomes this one callback.
	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	// The tween of type T on the object (added if missing), set to play once forward from the
	// start over `duration` seconds. Its finished list is kept.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.AmountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}

	// A zero-length tween jumps to its end at once.
	protected void EndIfInstant()
	{
		if (duration > 0f) return;
		Sample(1f, true);
		enabled = false;
	}
}
