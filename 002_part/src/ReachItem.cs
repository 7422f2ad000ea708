/*
 * Reports itemId to the shared PlayerControl when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class ReachItem : MonoBehaviour 
{
	public int itemId;

	void OnTriggerEnter(Collider other) 
	{
		if (other.CompareTag ("Player"))
		{
			PlayerControl.self.ReachItems(itemId);
		}
	}
}
