/*
 * Turns an obstacle into a pass-through trigger while the player is shrunk, sliding or invincible,
 * and into a solid collider otherwise. On player contact, a non-spline item counts a slide
 * obstacle. A spline item counts one only while the player is sliding; otherwise SetDead uses up a
 * helmet or kills the player.
 */
using UnityEngine;

public class SlideItem : MonoBehaviour {
	public bool isSpline=false;
	
	void Update () {
		// Checked every frame so the collider mode follows the player's state as soon as it
		// changes.
		if(PlayerControl.self.isSpline || PlayerControl.self.isSlide || PlayerControl.self.invincible)
		{
			//主角缩小或者无敌的情况下，主角可以穿过该物体
			collider.isTrigger = true;
		}
		else
		{
			collider.isTrigger = false;
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			if(isSpline)
			{
				if(PlayerControl.self.isSlide)
				{
					//主角缩小无敌状态下 K死前面障碍物
					BearGameManager.getInstance().mInf.AddSlideObstacle();
				}
				else
				{
					SetDead();
				}
			}
			else
			{
				BearGameManager.getInstance().mInf.AddSlideObstacle();
			}
		}
	}

	/*K死带有slideitem,镜头帽子的障碍物*/
	void SetDead()
	{
		if(BearGameManager.getInstance().mInf.IsHelmet() || BearGameManager.getInstance().mInf.IsFairyHelmet())
		{
			BearGameManager.getInstance().mInf.DestroyHelmet();
			PlayerControl.self.CreateCollisionSmoke();
			// With a MapNode parent only this object is hidden; otherwise the whole parent is
			// hidden.
			if(gameObject.transform.parent.GetComponent<MapNode>() != null)
			{
				gameObject.SetActiveRecursively(false);
			}
			else
				gameObject.transform.parent.gameObject.SetActiveRecursively(false);
		}
		else
		{
			PlayerControl.self.SetDead(DeadMode.KickObstacle);
		}
	}
}
