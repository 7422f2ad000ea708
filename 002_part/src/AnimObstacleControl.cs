/*
 * On enable, sets the named clip to its start, or to a random point of its length when isRandom is
 * set, then plays it once the player is within distance, stretched by 0.5% per unit of playTime.
 */
using UnityEngine;

public class AnimObstacleControl : MonoBehaviour {
	public string animName = "Idle";
	public Animation ani;
	public float distance = 500;
	public bool isRandom = false;
	void OnEnable()
	{
		if(isRandom)
			ani[animName].time = (float)Random.Range(0,100)/100*ani[animName].length;
		else
			ani[animName].time = 0;
		ani.Sample();
	}
	void Update () {
		float dis = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
		if(dis < distance*(1+PlayerControl.self.playTime*0.005f))
		{
			ani.Play(animName);
		}
	}
}
