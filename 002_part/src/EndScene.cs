using UnityEngine;

/// <summary>
/// Has no behaviour; it works only as a component marker.
/// </summary>
public class EndScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
