/*
 * Destroys its own game object whenever this component or its object is disabled.
 */
using UnityEngine;

public class OnDisableDestroy : MonoBehaviour {
	void OnDisable()
	{
		Destroy(gameObject);
	}
}
