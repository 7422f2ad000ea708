using UnityEngine;

/// <summary>
/// Carries no behaviour, because Start and Update are empty.
/// </summary>
public class JiaziItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
