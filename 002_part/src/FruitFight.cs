/*
 * Sets a static self reference in Awake and adds each frame's delta time to a private timer
 * compared against throwCD.
 */
using UnityEngine;

public class FruitFight:MonoBehaviour
{
	public enum pathType
	{
		toHealthBar, toOpponent, toScoreBar, toHongBaoBtn
	}
	private enum activityFruits{
		strawberry, pineapple, orange
	}
	public static FruitFight self;
	public GameObject [] paths;
	GameObject path;
	public pathType path_type;
	public bool isFruitFightActived = false;
	public int PlayersDefeated = 0;
	private float time = 0;
	private float throwCD = 0;

	void Awake()
	{
		self = this;
	}

	void Update()
	{
			if(time >= throwCD)
			{
			}
			time+=Time.deltaTime;
	}
}
