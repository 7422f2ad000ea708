// Stand-in for NGUI's UIWidget (NGUI library, not available here): the base of labels, sprites and
// textures. Keeps the widget's colour, alpha, size and depth as values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	// How a size change keeps the width/height ratio (BasedOnWidth: height follows width).
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;
	int mDepth;
	float mAspectRatio = 1f;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			if (value < 2) value = 2;
			// A width locked to the height is not set directly.
			if (value != mWidth && keepAspectRatio != AspectRatioSource.BasedOnHeight) SetDimensions(value, mHeight);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			if (value < 2) value = 2;
			if (value != mHeight && keepAspectRatio != AspectRatioSource.BasedOnWidth) SetDimensions(mWidth, value);
		}
	}

	// Sets both sides; a locked ratio recomputes the other side, a free one remembers the new ratio.
	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
		if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
			mHeight = Mathf.RoundToInt(mWidth / mAspectRatio);
		else if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
			mWidth = Mathf.RoundToInt(mHeight * mAspectRatio);
		else if (mWidth > 0 && mHeight > 0)
			mAspectRatio = mWidth / (float)mHeight;
	}

	// Asks for a redraw in NGUI; nothing is drawn here, so the values already are the state.
	public void MarkAsChanged() { }

	// Snaps the position to whole units and the scale back to 1, since a widget's size is its width
	// and height, not its scale. Sprites and textures then take their art's size.
	public virtual void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 p = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		Vector3 s = t.localScale;
		t.localScale = new Vector3(s.x < 0f ? -1f : 1f, s.y < 0f ? -1f : 1f, 1f);
	}

	// Width and height as pixel-perfect sizes are even numbers (so the centre falls on a pixel).
	protected void SetPixelSize(int w, int h)
	{
		if ((w & 1) == 1) ++w;
		if ((h & 1) == 1) ++h;
		width = w;
		height = h;
	}
}
