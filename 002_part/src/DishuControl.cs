/*
 * Obstacle that loops ani1 while the player is far and plays ani2 once within activeDis. Like the
 * other obstacles, that range grows with the player's playTime. Its collider is a trigger while
 * the player is invincible, so the player is not blocked by it.
 */
using UnityEngine;
using System.Collections;

public class DishuControl : MonoBehaviour {
	bool active;
	public Animation ani;
	public string ani1;
	public string ani2;
	public float activeDis = 1000;
	void OnEnable () {
		active = false;
		ani.Play(ani1);
		InvokeRepeating("CheckPlayerState", 0.5f, 0.5f);
	}
	void CheckPlayerState () {
		// This half-second poll checks for a missing collider before setting the flag that Update
		// also sets every frame.
		if(collider != null)
		{
			if(PlayerControl.self.invincible)
				collider.isTrigger = true;
			else
				collider.isTrigger = false;
		}
	}
	void Update () {
		// With activeDis 1000 and playTime 100 the range is 1000 * 1.5 = 1500.
		if(Vector3.Distance(transform.position, PlayerControl.self.transform.position) < activeDis*(1+PlayerControl.self.playTime*0.005f))
		{
			if(ani[ani2] != null)//有关键帧，激活动画
				StartCoroutine("Active");
		}
		else
		{
			if(ani[ani1] != null)
				ani.Play(ani1);
		}
		if(PlayerControl.self.invincible)
			collider.isTrigger = true;
		else
			collider.isTrigger = false;
	}
	IEnumerator Active()
	{
		ani.Play(ani2);
		yield return new WaitForSeconds(ani[ani2].length);
	}
}
