/*
 * A walking monkey obstacle built on ItemControl: during START it walks forward once the player is
 * within distance. On player contact it disables itself and spawns monkeyPrefab. It appears either
 * as a hit-back clip in front of the camera or at its own pose, flying off after the player's
 * kick. Both cases play the monkey sound and report the hit.
 */
using UnityEngine;

public class MonkeyWalkControl : ItemControl {
	public Animation ani;
	public bool inScreen=true;
	public GameObject monkeyPrefab;
	private GameObject monkey;
	
	private bool kickAway=false;
	
	// Update is called once per frame
	void Update () {
		
		if(Master.gameState == GameState.START)
		{
			float dist = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			if(dist<distance){
				transform.Translate(transform.forward * Time.deltaTime * speed , Space.World);
			}
			
		}
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			
			
			gameObject.SetActive(false);
			monkey = (GameObject)Instantiate(monkeyPrefab);
			// With inScreen set, the copy is parented to the main camera so it stays at a fixed
			// spot in view.
			if(inScreen){
				monkey.transform.parent = Camera.mainCamera.transform;
				monkey.transform.localPosition = new Vector3(7.5f,-8F, 24.48f);
				monkey.transform.localRotation = new Quaternion(0, 180, 0, 1);
				monkey.animation["HitBack"].speed=1.6f;
				monkey.animation.Play("HitBack");
				// The camera-attached copy is removed after the HitBack clip's length.
				Destroy(monkey,monkey.animation["HitBack"].length);
			}else{
				
				monkey.transform.position=gameObject.transform.position;
				monkey.transform.rotation=gameObject.transform.rotation;
				
				
				PlayerControl.self.KickObject();
				// KickFlyaway takes over the copy, moving it away, scoring 100 and destroying it
				// after one second.
				monkey.AddComponent<KickFlyaway>();
			}
            MusicManager.self.PlayMonkeySound();
			BearGameManager.getInstance().mInf.AttackObstacle(ItemType.MOGU);
			BearGameManager.getInstance().mInf.KickAnimal();
            
        }	
	}
}
