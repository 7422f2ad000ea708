using UnityEngine;

/// <summary>
/// Attaching this script has no effect, because both methods are empty.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	
}
