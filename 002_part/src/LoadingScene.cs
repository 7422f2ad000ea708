using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	public Texture2D loadingTexture;
	
	// Use this for initialization
	void Start () {
		// Starts loading the Demo scene through LevelLoadFade as soon as this scene starts.
		LevelLoadFade.FadeAndLoadLevel("Demo", Color.black, 0.5f);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isLoadingLevel) {
			
		} else {
			
		} 
	}
}
