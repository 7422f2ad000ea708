/*
 * Tiger item that calls UpdateItem every frame and, during play, shows its tiger model only while
 * the player is within distance.
 */
using UnityEngine;

public class TigerControl : ItemControl {
	public GameObject tiger;
	
	void OnCollisionEnter() {
		
	}
	
	void OnEnable(){
		// Reset comes from ItemControl and runs on every enable.
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateItem();
		if(Master.gameState == GameState.GAMING)
		{
			float tempDistance = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			if(tempDistance > distance)
				tiger.SetActive(false);
			else
			{
				tiger.SetActive(true);
			}
			
			if(Master.gameState == GameState.NOMOVING)
			{
				if (tempDistance < 100)
				{
					transform.Translate(speed* transform.forward * Time.deltaTime);
				}
			}
		}
	}
}
