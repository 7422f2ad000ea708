using UnityEngine;

public class TextureMove : MonoBehaviour {
	float fps =25;
	float time;
	float offset = 0f;
	float offX;
	float offY;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		time += Time.deltaTime;
		// Steps one frame every 1/25 second; after the sixth step it stops at offset 6/7 of the
		// strip.
		if(time > (1/fps))
		{
			offset += 1;
			time = 0;
		}
		if(offset ==6) this.enabled = false;
		this.renderer.material.mainTextureOffset = new Vector2 (offset/(7),0);
	}
}
