/*
 * Controls a kickable animal. It plays Idle when enabled and, during play, runs forward once the
 * player is within distance, optionally rolling. On player contact it hides itself, spawns
 * monkeyPrefab at its own pose with a KickFlyaway component, and reports the kick, the score
 * animation and the obstacle hit through mInf.
 */
using UnityEngine;

public class SongshukickCtrol : MonoBehaviour {
	
	public Animation ani;
	public GameObject monkeyPrefab;
	public float speed;//猴子speed
	private GameObject monkey;
	public float distance;//激活距离。
	
	public bool isRoll=false;
	
	private Vector3 initLocation;
	private Quaternion initRot;
	
	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
	}
	
	void OnEnable()
	{
		if(ani && ani["Idle"]!=null)ani.Play("Idle");
	}
	
	// Update is called once per frame
	void Update () {
		// A speed of 0 or less turns off running, the Run animation and rolling.
		if(speed > 0)
		{
			if(Master.gameState == GameState.GAMING)
			{
				float tempDistance = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
				if(tempDistance < distance)
				{
					if(ani)ani.Play("Run");
					// Moves along its own forward axis in world space, covering speed units per
					// second.
					transform.Translate(transform.forward *Time.deltaTime* speed, Space.World);
				}
				// Rotate(Vector3.forward) turns one degree per frame about local z, so the roll
				// rate depends on frame rate.
				if(isRoll) 
					gameObject.transform.Rotate(Vector3.forward);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			// Deactivating first keeps this trigger from firing again while the replacement monkey
			// is spawned.
			gameObject.SetActive(false);
			monkey = (GameObject)Instantiate(monkeyPrefab);
			monkey.transform.position = gameObject.transform.position;
			monkey.transform.rotation= gameObject.transform.rotation;
			PlayerControl.self.KickObject();
			monkey.AddComponent<KickFlyaway>();
			MusicManager.self.PlayMonkeySound();
			BearGameManager.getInstance().mInf.PlayScoreAni();
			BearGameManager.getInstance().mInf.AttackObstacle(ItemType.KICK_ANIMAL_IMIT_OBSTACLE);
			BearGameManager.getInstance().mInf.KickAnimal();
		}
	}
}
