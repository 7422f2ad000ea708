/*
 * A ball that, during play with a positive speed, rolls along its own forward axis once the player
 * is within distance, spinning rollObj when isRoll is set. On touch it hides itself and spawns
 * monkeyPrefab at its pose with a KickFlyaway component. It also makes the player kick and plays
 * the kick sound and score animation.
 */
using UnityEngine;

public class FIFABallKickCtrol : MonoBehaviour {
	
	public GameObject monkeyPrefab;
	public float speed;
	GameObject monkey;
	public float distance;
	Vector3 initLocation;
	Quaternion initRot;
	public GameObject rollObj;
	Transform trans;
	Transform playerTrans;
	
	public bool isRoll = false;

	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
		
		trans = this.transform;
		// PlayerControl.self must exist before this Awake, because Update measures against this
		// cached transform.
		playerTrans = PlayerControl.self.transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(speed > 0 && Master.gameState == GameState.PLAY){	
			float d = Vector3.Distance(trans.position, playerTrans.position);
			if(d < distance)
			{
				trans.Translate(trans.forward * Time.deltaTime * speed,Space.World);
			}
			
			if(isRoll)
				rollObj.transform.Rotate(Vector3.right * 10f);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			trans.gameObject.SetActive(false);
			monkey = (GameObject)Object.Instantiate(monkeyPrefab);
			monkey.transform.position = trans.position;
			monkey.transform.rotation = trans.rotation;
			
			PlayerControl.self.KickObject();
			monkey.AddComponent<KickFlyaway>();
			
			MusicManager.self.PlayFIFASound();
			BearGameManager.getInstance().mInf.PlayScoreAni();
		}
	}
}
