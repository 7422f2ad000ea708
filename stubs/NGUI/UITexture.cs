// Stand-in for NGUI's UITexture (NGUI library, not available here): a widget showing a whole
// texture. Keeps the texture as a value; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	// Takes the texture's own size; without a texture the widget keeps its size.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mainTexture == null || mainTexture.width <= 0 || mainTexture.height <= 0) return;
		SetPixelSize(mainTexture.width, mainTexture.height);
	}
}
