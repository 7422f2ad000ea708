/*
 * Reports obstacleId to the shared PlayerControl when a Player-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class AvoidObstacle : MonoBehaviour 
{
	public int obstacleId;

	void OnTriggerEnter(Collider other) 
	{
		if (other.CompareTag ("Player"))
		{
			PlayerControl.self.AvoidObstacles(obstacleId);
		}
	}
}
