// Stand-in for NGUI's UIButton (NGUI library, not available here): a clickable widget. On the
// OnClick message (see UICamera.Click) it runs its onClick list, if enabled. Its sprite names are
// the looks of its target's sprite in each state; the normal one shows on the target sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// The object whose sprite shows the button's state (the button itself unless set).
	public GameObject tweenTarget;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	string mNormalSprite;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	UISprite TargetSprite
	{
		get
		{
			GameObject target = tweenTarget != null ? tweenTarget : gameObject;
			return target.GetComponent<UISprite>();
		}
	}

	// The sprite shown when the button is neither pressed nor disabled; by default the target
	// sprite's own.
	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sprite = TargetSprite;
				if (sprite != null) mNormalSprite = sprite.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sprite = TargetSprite;
			if (sprite != null && !string.IsNullOrEmpty(value)) sprite.spriteName = value;
		}
	}

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}
