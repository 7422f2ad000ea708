using UnityEngine;

public class SplineEnd : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter () {
		// Aligns the player with this marker whenever anything enters it.
		PlayerControl.self.transform.rotation = transform.rotation; 
	}
}
