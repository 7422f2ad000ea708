using UnityEngine;

/// <summary>
/// Shows a portrait on its object's texture widget (rank rows, the VS screen, the run's rival
/// display). The texture widget is set in the scene.
/// </summary>
public class ImageLoader : MonoBehaviour
{
	public UITexture image;

	public void ImageLoad(Texture2D tex)
	{
		image.mainTexture = tex;
	}
}
