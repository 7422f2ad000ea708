// Stand-in for NGUI's UISlider (NGUI library, not available here): a progress bar or slider.
// Keeps its value, 0..1; `sliderValue` is the older name of the same value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
