/*
 * Records its local pose in Awake, and on each enable restores it and sets active. While active
 * during START, it moves forward at speed units per second whenever the player is within distance.
 */
using UnityEngine;

public class PiKaCtrol : MonoBehaviour {
	public string animName="Idle";
	
	public int distance=300;
	public float speed=20;
	
	private Vector3 initLocation;
	private Quaternion initRot;
	private bool active = false;
	
	public GameObject piKaCar;
	
	void OnEnable(){
		// Unity runs Awake before the first OnEnable, so the stored pose is set by the time it is
		// restored here.
		transform.localPosition = initLocation;
        transform.localRotation = initRot;
		active = true;
	}
	
	void Awake()
    {
        initLocation = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        initRot = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }
	// Update is called once per frame
	void Update () {
		if((Master.gameState == GameState.START)&& active)
		{
			float dist = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			if(dist<distance){
				transform.Translate(speed * transform.forward * Time.deltaTime, Space.World);
			}		
		}
	}
}
