/*
 * While the game is playing and the player is within 100 units, moves the object along its own
 * local z axis at speed units per second.
 */
using UnityEngine;

public class MoveObstacle : MonoBehaviour {
	public float speed = 0;
	void Start () {
		
	}
	void Update () {
		if(Master.gameState != GameState.playing) return;
		if(Vector3.Distance(transform.position, PlayerControl.self.transform.position)<100)
		{
			transform.Translate(new Vector3(0,0,speed*Time.deltaTime));
		}
	}
	void OnTriggerEnter(Collider other)
	{
	}
}
