/*
 * Pushes an object down and forward each frame until it hits anything not tagged Dead_bomb. It is
 * destroyed when the game reaches Result or when it is disabled outside the Run state.
 */
using UnityEngine;

public class WeaponMove : MonoBehaviour
{
    bool move = true;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
    void Update()
    {
        if (Master.gameState == GameState.Result)
            Destroy(gameObject);
		if(move)
		{
			rigidbody.AddForce(-transform.up*300);
			// Moves 2 units per frame, so its speed depends on the frame rate.
			transform.Translate(transform.forward * 2, Space.World);
		}
	}

    void OnDisable()
    {
        if (Master.gameState == GameState.Run)
            return;
        Destroy(gameObject);
    }

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Dead_bomb")
			return;
		move = false;
	}
}
