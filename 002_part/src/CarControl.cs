/*
 * While the game state is update and the player is within distance, drives a car against its
 * forward direction, and restores its local position each time it is enabled.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public int distance = 300;
    public float speed = 20f;
    private Vector3 initLocation;
    void Awake()
    {
        initLocation = new Vector3(transform.localPosition.x,
            transform.localPosition.y, transform.localPosition.z);
    }
	// Use this for initialization
	void Start () 
    {
	
	}
    void OnEnable()
    {
        transform.localPosition = initLocation;
    }
	// Update is called once per frame
	void Update () 
    {
	    if(Master.gameState == GameState.update)
        {
            if(Vector3.Distance(transform.position, PlayerControl.self.transform.position) < distance)
            {
                // Moves the parent rather than this transform, so the whole car hierarchy travels;
                // with speed 20 that is 20 units per second opposite this object's forward.
                transform.parent.Translate(-speed * transform.forward * Time.deltaTime, Space.World);
            }
        }
	}
}
