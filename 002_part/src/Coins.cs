/*
 * Drives one pickup coin. Each frame it spins and shows xigua1_2 only while a double-coin mode is
 * on. With the magnet active and the player within 100 units, it eases toward a point ahead of and
 * above the player. On touch it plays sound and effect, credits coinValue as both coins and score
 * (doubled in double-coin mode), then deactivates.
 */
using UnityEngine;
using Bear;

public class Coins : MonoBehaviour {
 
	private float offset = 0;
	private bool canRotate = false;
	private float start;
	private float startTime = 0;
	private int coinId = 0;
	
	public GameObject xigua1_2;
	public GameObject xigua1_4;
	public bool isParachuteActive = false;
	public static float activeTime;
	
	public int coinValue;
	public Transform tr;
	Transform targetTrans;
	Vector3 target;
	private bool isMove2Player = false;
	

	// Use this for initialization
	void Start () {
		collider.isTrigger = true;
		this.canRotate = true;
	}
	
	void OnEnable()
	{
		if(PlayerControl.self == null) return;
		startTime = 0;
		// The target is cached on enable; if no PlayerControl exists yet, it stays unset.
		targetTrans = PlayerControl.self.transform;
	}
	
	void  OnDisable()
    {
		
	}

	// Update is called once per frame
	void Update () {
		if(BearGameManager.getInstance().mInf.IsDoubleCoin() || BearGameManager.getInstance().mInf.IsPlaytimeDoubleCoin())
		{
			if(xigua1_2.activeSelf == false)
				xigua1_2.SetActiveRecursively(true);
		}else
		{
			if(xigua1_2.activeSelf == true)
				xigua1_2.SetActiveRecursively(false);
		}
		
		// rotate effect
		tr.RotateAround(tr.position, tr.up, 5f);
		if(BearGameManager.getInstance().mInf.IsMagnet())
		{
			if(Vector3.Distance(tr.position, targetTrans.position) < 100f)
				 MoveToPlayer();
		}
	}
	
	
	void MoveToPlayer()
	{
		target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
		// The step grows with frame time and player speed: 0.016 s × 15 × 1 moves the coin 24% of
		// the remaining gap this frame.
		tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
	}
	
	void selfRotate()
	{
		canRotate = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			MusicManager.self.PlayCoin();
			PlayerControl.self.createAwardSpard();
				if(BearGameManager.getInstance().mInf.IsDoubleCoin() || BearGameManager.getInstance().mInf.IsPlaytimeDoubleCoin())
				{
					PlayerControl.self.AddCoin(coinValue * 2);
					PlayerControl.self.AddScore(coinValue * 2);
				}else 
				{
					PlayerControl.self.AddCoin(coinValue);
					PlayerControl.self.AddScore(coinValue);
				}
			gameObject.SetActive(false);
		}
	}
}
