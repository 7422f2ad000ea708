// Stand-in for NGUI's UIPanel (NGUI library, not available here): the object that would draw the
// widgets under it. Keeps its alpha, clip rectangle and render-queue settings as values.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	// Drawing order: automatic, or from startingRenderQueue on.
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;

	// The clip rectangle: centre x, y and size width, height in the panel's space.
	public Vector4 clipRange;

	float mAlpha = 1f;

	internal float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
