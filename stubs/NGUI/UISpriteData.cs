// Stand-in for NGUI's UISpriteData (NGUI library, not available here): one sprite of an atlas, by
// name and size in pixels.
public class UISpriteData
{
	public string name = "";
	public int width;
	public int height;
}
