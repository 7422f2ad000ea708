/*
 * An overlay and its collider are shown only while PlayerControl.self.invincible is true. During
 * that time the texture scrolls and the alpha pulses; otherwise both are hidden and flashFrame is
 * reset.
 */
using UnityEngine;

public class HoleCover : MonoBehaviour {
	
	private float speed = 1;
	private float timeElapsed = 0;
	private float timeElapsedLast = 0;
	private float percent = 0.3f;
	private float offY;
	private int flashFrame = 0;
	void Start () 
	{
		renderer.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, 1.0f));
	}
	
	void Update () {
		if (!PlayerControl.self.invincible) {
			collider.enabled = false;
			renderer.enabled = false;
			flashFrame = 0;
			return;
		}
		// Set Mask Cover
		collider.enabled = true;
		renderer.enabled = true;
		offY += Time.deltaTime * 0.4f;
		// Wraps the scroll offset back into 0..1, so it never grows without bound.
		if (offY > 1) offY--;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, offY));
		// Shake Alpha
		timeElapsed += Time.deltaTime*speed;
		if (timeElapsed > 1) timeElapsed--;
		
		renderer.material.SetColor ("_TintColor", 
				new Color(0.5f, 0.5f, 0.5f, Mathf.Sin(Mathf.PI*timeElapsed)*percent)
		); 
	}
}
