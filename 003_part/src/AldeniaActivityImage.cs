using UnityEngine;

public class AldeniaActivityImage : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Click handler on the image's collider; it does nothing.
	/// </summary>
	void OnMouseUp(){
	}

	// Update is called once per frame
	void Update () {
	
	}
}
