/*
 * A child of a weapon object. When the player touches it in FightSymbol mode, it homes its parent
 * onto the boss; in any other mode the parent is destroyed. Once active, touching a BossFly
 * collider destroys the parent, sends GetHurt to the boss and spawns a hit effect. The parent is
 * also destroyed once it is more than 20% outside the camera's vertical view.
 */
using UnityEngine;

public class WeaponControl : MonoBehaviour
{

	Transform target;
	public GameObject HitFire;
	Vector3 vp;
	float distance;
	bool isActive = false;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isActive && target != null)
		{
			// distance shrinks by 5*deltaTime of itself each frame, and the parent is set at that
			// distance on the line from the boss, so it closes in ever more slowly.
			distance = Mathf.Lerp(distance, 0f, Time.deltaTime*5);
			transform.parent.position = target.position - (target.position - transform.parent.position).normalized*distance;
		}
			vp = Camera.mainCamera.WorldToViewportPoint(transform.position);
			if(vp.y < -0.2f || vp.y > 1.2f)
			{
				Destroy(transform.parent.gameObject);
			}
	}

	void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player")
        {
            isActive = true;
            if (!(Master.gameMode == GameMode.FightSymbol))
            {
                Destroy(transform.parent.gameObject);
                Debug.LogError("Destroy 2");
            }
            else {
                target = BossManager.self.boss.transform;
                distance = Vector3.Distance(transform.parent.transform.position, target.position);
            }
		}
		else if(isActive && other.tag == "BossFly")
		{
			Destroy(transform.parent.gameObject);
			BossManager.self.boss.SendMessage("GetHurt");
			Instantiate(HitFire,transform.position,Quaternion.identity);
		}
	}
}
