using UnityEngine;

public class SkyBall : MonoBehaviour
{
	public Transform player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Follows the player on the horizontal plane while holding a fixed height of -10.
		this.transform.position = new Vector3(player.transform.position.x,-10,player.transform.position.z);
	}
}
