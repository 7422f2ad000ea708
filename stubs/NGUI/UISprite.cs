// Stand-in for NGUI's UISprite (NGUI library, not available here): a widget showing one sprite of
// an atlas. Keeps the atlas, sprite name and fill amount as values; the start prints the sprite
// names of the active sprites when asked.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;

	string mSpriteName = "";
	float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	// How much of a filled sprite shows, 0..1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	// The atlas entry of the current sprite name (null without an atlas).
	public UISpriteData GetAtlasSprite()
	{
		return atlas != null ? atlas.GetSprite(mSpriteName) : null;
	}

	// Takes the sprite's own size; a sprite without art (size 0) keeps the widget's size.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd == null || sd.width <= 0 || sd.height <= 0) return;
		SetPixelSize(sd.width, sd.height);
	}
}
