/*
 * Awake records the local pose and OnEnable restores it. While the state is START, the object
 * plays Idle and, once the player is within distance, moves along its forward axis at speed units
 * per second. Its collider is a trigger whenever the player is invincible.
 */
using UnityEngine;

public class GunshiControl : MonoBehaviour {
	public GameObject gunshi;
	
	public int distance=300;
	public float speed=20;
	public string animName="Idle";
	
	private Vector3 initLocation;
    private Quaternion initRot;
	private float upTime;
    void Awake()
    {
        initLocation = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        initRot = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
        Debug.Log("initLocation:" +initLocation);
    }
	void OnEnable(){
		transform.localPosition = initLocation;
        transform.localRotation = initRot;
		upTime = Random.Range(0,100)/50 * Mathf.PI;
	}

	// Update is called once per frame
	void Update () {
		if(Master.gameState==GameState.START){
			gunshi.animation.Play("Idle");
			float dist = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			if(dist<distance){
				
				upTime+=Time.deltaTime*2; 
				transform.Translate(speed * transform.forward * Time.deltaTime, Space.World);
			}	
			
		}else{
			gunshi.animation.Stop();
		}

		gameObject.collider.isTrigger = PlayerControl.self.invincible;
	}

}
