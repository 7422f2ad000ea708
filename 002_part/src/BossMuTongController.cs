using UnityEngine;

public class BossMuTongController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Master.gameState != GameState.Started)
			return;
		
		// It moves 1 unit per frame along world -z, so its speed depends on frame rate.
		transform.position -= Vector3.forward;
		
	}
}
