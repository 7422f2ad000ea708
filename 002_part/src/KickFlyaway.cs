/*
 * On Start, schedules its own destruction after one second, picks a spin rate and a kick angle,
 * and awards 100 score with the score animation. Each frame it moves along the player's forward
 * direction, tilted by kickDir about the player's right axis, and spins about its own forward
 * axis.
 */
using UnityEngine;

public class KickFlyaway : MonoBehaviour {
	private float rot=1;
	private float kickDir=0;
	
	
	// Use this for initialization
	private float speed=200;
	private float flytime=0;
	void Start () {
		Destroy(gameObject,1);
		if(animation!=null)
				rot=Random.Range(-10,10)/5.0f;
		else
			rot = Random.Range(10,45) * (Random.Range(0,10)<5 ? 1 : -1);

				rot=Random.Range(-10,10)/5.0f;
				kickDir=Random.Range(5,10);
		BearGameManager.getInstance().mInf.PlayScoreAni();
		PlayerControl.self.AddScore(100);
	}
	
	// Update is called once per frame
	void Update () {
		if(animation!=null && animation["KickAway"]!=null)
			animation.Play("KickAway");
		flytime+=Time.deltaTime;
		transform.Translate(Quaternion.AngleAxis(-kickDir,PlayerControl.self.gameObject.transform.right) 
			* PlayerControl.self.gameObject.transform.forward * Time.deltaTime * 1000.0f* (1+flytime),Space.World);
		transform.RotateAroundLocal(gameObject.transform.forward,Time.deltaTime*rot);
	}
}
