/*
 * Shows the monkey once the player comes within a range that grows with play time. On trigger
 * contact, if the player has armed a monkey jump and action is Swap, a coroutine hangs the player
 * from the monkey's hand in slow motion and then launches the monkey jump. startSwap stops a
 * second contact from starting the coroutine again before it finishes.
 */
using UnityEngine;
using System.Collections;

public class MonkeyJump : MonoBehaviour {
	public GameObject monkey;
	public SkinnedMeshRenderer monkeyModel;
	public Transform monkeyHand;
	public Transform fruit;
	
	public MonkeyAction action;
	
	
	public float forwardSpeed=40;
	public float gravity=40;
	public float upSpeed=40;
	
	private Quaternion rotation;
	public static bool isReady;
	
	
	private MonkeyState state;
	private Vector3 eulerAnger;
	
	private bool startSwap=false;
	
	// Use this for initialization
	void Start () {
		// Playing, sampling and then stopping Ready poses the monkey at that clip's start without
		// leaving it animating.
		if(monkey != null){
			monkey.animation.Play("Ready");
			monkey.animation.Sample();
			monkey.animation.Stop();
		
		}
	}
	
	
	void OnEnable () {
		state = MonkeyState.Hide;
	}
	
	
	// Update is called once per frame
	void Update () {
		switch(state){
			case MonkeyState.Hide:
				// The show radius is 500 × (1 + 0.005 × playTime); at a playTime of 100 it is 750.
				if(Vector3.Distance(monkey.transform.position,PlayerControl.self.transform.position) < 500*(1+PlayerControl.self.playTime*0.005f)){
					monkey.SetActive(true);
					Ready();
					// Once in Show, the monkey is no longer hidden by this distance check.
					state = MonkeyState.Show;
					
				}else{
					monkey.SetActive(false);
				}
				break;
			case MonkeyState.Show:
				break;
		}
	}
	
	private void OnTriggerEnter(Collider other){
		if(PlayerControl.self.isStartMonkeyJump){

			switch(action){
					case MonkeyAction.Swap:
						if(!startSwap){
							startSwap=true;
						StartCoroutine("Swap");
						}
						break;
			}			
		}
		
	}
	
	
	private void Ready(){
		monkey.animation.Play("Ready");
		monkey.animation.PlayQueued("Idle");
	}
	IEnumerator Swap(){
		PlayerControl.self.isHighJump=true;
		PlayerControl.self.isStartMonkeyJump=false;
		monkey.animation.Play("Swap");
		
		PlayerControl.self.isMonkeyJumpTempFlag=true;
	
		// WaitForSeconds counts scaled time, so at 0.45 the wait for the Swap clip lasts longer in
		// real time.
		Time.timeScale=0.45f;
		CameraTarget.height=20;
	
	
		// The player's rotation is saved before parenting so it can be restored after the swing.
		eulerAnger = PlayerControl.self.transform.eulerAngles;
		// Parenting to the hand makes the player follow the swing animation at a fixed offset
		// below it.
		PlayerControl.self.gameObject.transform.parent = monkeyHand;
		PlayerControl.self.gameObject.transform.localRotation = Quaternion.Euler(0,180,0);
		PlayerControl.self.gameObject.transform.localPosition = new Vector3(0,-35.5f,0);
		yield return new WaitForSeconds(monkey.animation["Swap"].length);
		isReady = false;
		CameraTarget.height=11;
		
		PlayerControl.self.transform.parent = null;
		// After leaving the hand, scale is reset to one and the saved rotation is restored before
		// normal time resumes.
		PlayerControl.self.transform.localScale  = Vector3.one;
		PlayerControl.self.transform.rotation  = Quaternion.Euler(eulerAnger.x,eulerAnger.y,eulerAnger.z);
		Time.timeScale=1;
		PlayerControl.self.isMonkeyJumpTempFlag=false;
		PlayerControl.self.StartMonkeyJump(forwardSpeed,upSpeed,gravity);
		PlayerControl.self.UnlockShift();
		StopCoroutine("Swap");
		startSwap=false;
	}
}
