/*
 * Tiger that plays Idle from a random point and walks forward in world space during play once the
 * player is within distance.
 */
using UnityEngine;

public class TigerControl1 : ItemControl {
	public GameObject tiger;
	
	void OnCollisionEnter() {
		// Any collision makes the rigidbody kinematic, so physics stops moving it.
		rigidbody.isKinematic = true;
	}
	
	void OnEnable()
	{
		Reset();
		tiger.animation.Play("Idle");
		// Integer Random.Range(0,100) gives 0 to 99, so the start time falls between 0% and 99% of
		// the clip length.
		tiger.animation["Idle"].time = (Random.Range(0,100)/100.0f) * tiger.animation["Idle"].length;
	}
	
	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.GAMING)
		{
			float tempDistance = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			
			if (tempDistance < distance )
			{
				transform.Translate(speed* transform.forward * Time.deltaTime, Space.World);
			}
		}
	}
}
