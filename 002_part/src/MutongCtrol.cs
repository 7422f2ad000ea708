/*
 * Moves an obstacle through its CharacterController instead of setting the transform directly.
 * During START it plays Idle on gunshi. Once the player is within distance, it moves each frame by
 * a local vector of speed forward and 100 down, turned into world space, so it advances while
 * pressing down onto what it collides with. The spawn pose is captured in Awake and restored on
 * each enable.
 */
using UnityEngine;

public class MutongCtrol : MonoBehaviour {
	public GameObject gunshi;
	
	public int distance=300;
	public float speed=20;
	public string animName="Idle";
	
	private Vector3 initLocation;
	private Quaternion initRot;
	
	private Vector3 moveDirectionWorld=Vector3.zero;
	private Vector3 moveDirection=Vector3.zero;
	private float upTime;
	public CharacterController ctrol;
	
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
		upTime = Random.Range(0,100)/50 * Mathf.PI;
		// ctrol is taken from this object's own CharacterController, which Update needs for Move.
		ctrol=GetComponent<CharacterController>();
	}
	// Use this for initialization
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
				
				moveDirection = new Vector3(0,-100,speed);
				// With speed 20, the local step is (0, -100, 20) per second, rotated by the
				// object's orientation before Move scales it by frame time.
				moveDirectionWorld=transform.TransformDirection(moveDirection);
         
                // Move the controller
                ctrol.Move(moveDirectionWorld * Time.deltaTime);
			}	
			
		}else{
			gunshi.animation.Stop();
		}
	}

}
