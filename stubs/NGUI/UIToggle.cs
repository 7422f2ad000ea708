// Stand-in for NGUI's UIToggle (NGUI library, not available here): a checkbox. Keeps its state as
// a value; a click (the OnClick message, see UICamera.Click) flips it, if enabled.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set { mValue = value; }
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}
