using UnityEngine;

public class SlinkPlane : MonoBehaviour {
	private float alpha ;
	private float time ;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Turns to face the main camera each frame, with Vector3.back as up.
		this.transform.LookAt(Camera.mainCamera.transform,Vector3.back);
	}
	private float tAlpha=0.2f;
}
