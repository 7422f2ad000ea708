using UnityEngine;
using System.Collections;

/// <summary>
/// Covers the screen with one colour, loads a level while it is covered, then uncovers it.
/// The cover lives on its own object that survives the level load and removes itself at the end.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
	private Color fadeColor;
	private float alpha = 0;

	/// <summary>
	/// After delay seconds, fades to colour over fadeTime, loads level, and fades back over
	/// fadeTime. An empty level name only fades out and back in.
	/// </summary>
	public static void FadeAndLoadLevel(string level, Color color, float fadeTime, float delay = 0)
	{
		GameObject go = new GameObject("LevelLoadFade");
		DontDestroyOnLoad(go);
		LevelLoadFade fade = go.AddComponent<LevelLoadFade>();
		fade.fadeColor = color;
		fade.StartCoroutine(fade.DoFade(level, fadeTime, delay));
	}

	IEnumerator DoFade(string level, float fadeTime, float delay)
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);

		while (alpha < 1)
		{
			alpha = fadeTime > 0 ? Mathf.Clamp01(alpha + Time.deltaTime / fadeTime) : 1;
			yield return null;
		}

		if (level != "")
		{
			Application.LoadLevel(level);
			yield return null;
		}

		while (alpha > 0)
		{
			alpha = fadeTime > 0 ? Mathf.Clamp01(alpha - Time.deltaTime / fadeTime) : 0;
			yield return null;
		}
		Destroy(gameObject);
	}

	void OnGUI()
	{
		GUI.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
