/*
 * Tracks a coin streak. While isContinueCoin is set during play, time accumulates; once it passes
 * stopContinueTime, the timer, musicIndex and the flag reset. Awake stores the latest instance in
 * the static field.
 */
using UnityEngine;

public class ContinueCoinManager : MonoBehaviour {
	
	[HideInInspector]
	public bool isContinueCoin = false;
	[HideInInspector]
	public int musicIndex = 0;
	
	[HideInInspector]
	public float time = 0;
	public float stopContinueTime = 1f;
	
	public static ContinueCoinManager instance;
	
	public void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Master.gameState == GameState.PLAY)
		{
			if(isContinueCoin)
			{
				time += Time.deltaTime;
			}
			
			if(time > stopContinueTime)
			{
				time = 0;
				musicIndex = 0;
				isContinueCoin = false;
			}
		}
	}
}
