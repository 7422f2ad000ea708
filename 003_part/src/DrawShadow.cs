using UnityEngine;

public class DrawShadow : MonoBehaviour {
	
	public RenderTexture t;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The texture is assigned again every frame, so changes to t show up without any extra
		// call.
		renderer.material.mainTexture = t;
	}
}
