/*
 * Removes itself once its particles finish. After the longest child particle duration, it sets its
 * active state to isActive, releases itself to PlayerControl, and destroys itself if isDestory is
 * set.
 */
using UnityEngine;

public class CoinEffect : MonoBehaviour {
	
	private float totalTime = 0;
	
	public bool isActive;
	public bool isDestory;
	// Use this for initialization
	void Start () {
		
		ParticleSystem[] pas = transform.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in pas)
		{
			if(ps.duration > totalTime)
			{
				totalTime = ps.duration;
			}
		}
	}
	
	void OnEnable()
	{
		Invoke("End", totalTime);
	}
	
	void End()
	{
		gameObject.SetActive(isActive);
		PlayerControl.self.ReleaseAwardSpard(gameObject);
		if(isDestory)
		{
			Destroy(gameObject);
		}
	}
}
