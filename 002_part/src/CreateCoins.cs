/*
 * Lays out coins on a map node. CreateCoin marks the node fixed and builds its coins three times
 * in four. Without splines, pooled coins from AssetManager are spread between the MapNode's start
 * and end points. With isSplined, the Coin coroutine instantiates CoinNums new coins along the
 * first spline after a one-second wait. Every coin is parented to this node and recorded in a
 * 50-slot array, which DestroyCoins hands back through PutbackCoin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateCoins : MonoBehaviour {
	
	public bool isFixed = false;
	public bool isCoexist = true;
	public int CoinNums;
	public SplineController[] splineControllers;
	public bool isSplined = false;
	
	SplineController sc;
	GameObject[] coins;
	int coinIndex ;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void CreateCoin() {
		// 是否固化金币
		isFixed = true;
 		
		// Random.Range(0,100) gives 0 to 99, so 0–74 build coins: a 75% chance.
		if(Random.Range(0,100) < 75)
		{
			CreateCoinsCoroutine ();
		}
	}
	
	public void CreateCoinsCoroutine()
	{
		// Each layout writes at coinIndex and advances it, filling this buffer from slot 0.
		coins = new GameObject[50];
		coinIndex = 0;
	
		if(!isSplined)
		{
			// The switched value is TurnMode.Straight, which selects CreateStraightCoin with 10
			// coins.
			switch (TurnMode.Straight) {
				case TurnMode.Straight:
				case TurnMode.Down:
					CreateStraightCoin (10);
					break;
				case TurnMode.Jump:
					CreateJumpCoin (20);
					break;
				case TurnMode.Right:
				case TurnMode.Left:
					CreateLeftCoin (20);
					break;
				case TurnMode.LeftHalf:
					CreateLeftHalfCoin (30);
					break;
				case TurnMode.RightHalf:
					CreateRightHalfCoin (30);
					break;
			}
		}
		else
		{
			coinNum = CoinNums;
			StartCoroutine(Coin(0));
		}
	}
	
	/// <summary>
	/// Static lane state shared by every CreateCoins: offsetCount counts straight rows and offSetId
	/// picks the lane in offsetX.
	/// </summary>
	static int offsetCount = 1;
	static int offSetId = 0;
	float[] offsetX = {2.6f,0,-2.6f};
	private int coinNum = 0;
	
	static bool isCreate = false;
	void CreateStraightCoin (int count)
	{
		GameObject coin;
		Vector3 start = this.gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = this.gameObject.GetComponent<MapNode>().EndPoint.position;
		// offsetCount climbs 1→2→3→4 over three calls, and the next call resets it to 1 and draws
		// offSetId from 0–2. After each change, a lane therefore holds for four straight rows.
		if(offsetCount <= 3){
			offsetCount++;
		}else{
			offsetCount = 1;
			offSetId = Random.Range(0,3);
		}
		// Two units up, shifted along the node's forward axis by 2.6, 0 or −2.6.
		Vector3 offset = new Vector3(0,2,0) + this.gameObject.transform.forward.normalized * offsetX[offSetId];
		
		for (int i = 0; i<count; i++) {
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				// Coins step by (end−start)/count, so the last one sits one step short of end: 10
				// coins on a 50-unit node land at 0, 5, … 45.
				coin.transform.position = start + ((end - start) / (float)count) * i + offset;
				coin.transform.localRotation = Quaternion.Euler (0f, 30 * i, 0f);
				coin.name = (i + 1).ToString ();
			}
		}	
	}
	


	void CreateLeftHalfCoin (int count)
	{
		GameObject coin;
		Vector3 start = this.gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = this.gameObject.GetComponent<MapNode>().EndPoint.position;
		// Same spacing as the straight row but in a fixed +2.8 lane; CreateRightHalfCoin uses
		// −2.8.
		Vector3 offset = new Vector3(0,2,0) + this.gameObject.transform.forward.normalized * 2.8f;
		for (int i = 0; i<count; i++) {
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				coin.transform.position = start + ((end - start) / (float)count) * i + offset;
				coin.transform.localRotation = Quaternion.Euler (0f, 30 * i, 0f);
				coin.name = (i + 1).ToString ();
			}
		}	
	}



	void CreateRightHalfCoin (int count)
	{
		GameObject coin;
		Vector3 start = this.gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = this.gameObject.GetComponent<MapNode>().EndPoint.position;
		Vector3 offset = new Vector3(0,2,0) - this.gameObject.transform.forward.normalized * 2.8f;
		for (int i = 0; i<count; i++) {
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				coin.transform.position = start + ((end - start) / (float)count) * i + offset;
				coin.transform.localRotation = Quaternion.Euler (0f, 30 * i, 0f);
				coin.name = (i + 1).ToString ();
			}
		}	
	}



	void CreateJumpCoin (int count)
	{
		GameObject coin;
		Vector3 start = this.gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = this.gameObject.GetComponent<MapNode>().EndPoint.position;

		for (int i = 0; i<count; i++) {
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				// The first two and last two coins stay at height 2, and the middle ones follow a
				// half-sine arc up to 5 higher. With count 20, i 2..17 maps to (i−2)/16 of π,
				// peaking near i 10.
				if (i < 2 || i > (count - 3)) {
					coin.transform.position = start + (end - start) / (float)count * i + new Vector3 (0f, 2f, 0f);
				}else {
					coin.transform.position = start + ((end - start) / (float)count) * i + new Vector3 (0, 2 + 5 * Mathf.Sin ((i - 2) / (float)(count - 4) * Mathf.PI), 0);
				}
				coin.transform.localRotation = Quaternion.Euler (0f, 30 * i, 0f);
				coin.name = (i + 1).ToString ();
			}
		}	
	}




	void CreateLeftCoin (int count)
	{
		GameObject coin;
		int i = 0;
		Vector3 start = this.gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = this.gameObject.GetComponent<MapNode>().EndPoint.position;
		// mid is the world origin, so the first half runs from start toward the origin and the
		// second from the origin toward end.
		Vector3 mid = Vector3.zero;
		for (i = 0; i<count / 2; i++) {
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				// With count 20, each step covers 2/20 of the leg, so coin 9 lands 90% of the way
				// from start to mid.
				coin.transform.position = start + new Vector3 (0f, 2f, 0f) + ((mid - start) / (float)count) * 2f * i;
				coin.transform.localRotation = Quaternion.Euler (0f, 30 * i, 0f);
				coin.name = (i + 1).ToString ();
			}
		}
		for (i = count / 2; i<count; i++) {
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				coin.transform.position = mid + new Vector3 (0f, 2f, 0f) + (end - mid) / (float)count * 2 * (i - count / 2);
				coin.transform.localRotation = Quaternion.Euler (0f, 30 * i, 0f);
				coin.name = (i + 1).ToString ();
			}
		}
	}	

	public void DestroyCoins()
	{
		if (coins != null) {
			for (int i = 0; i < coins.Length; i++) {
				if (coins[i] != null) {
					AssetManager.self.PutbackCoin(coins[i]);
				}
			}
			coins = null;
		}		
	}
	
	IEnumerator Coin(int index)
	{
		int start,end;
		float rate;
		AssetManager asset = AssetManager.self;
		sc = splineControllers[index];
		yield return new WaitForSeconds(1f);
		start = 0;
		end = CoinNums - 1;
		// Percents run evenly from 0 to 1: with CoinNums 5, rate is 0.25, giving 0, 0.25, 0.5,
		// 0.75 and 1.
		rate = 1.0f / (CoinNums - 1);
		
		print("start:"+start+" end:"+end);
		for(int i = start; i <= end; i++)
		{
			float a = i * rate;
			Vector3 pos = sc.getPointAtPercent(a);
			// These are new instances of PropCoin, not pooled coins.
			GameObject coin = Instantiate (asset.PropCoin, pos, Quaternion.Euler (0f, 0f, 0f)) as GameObject;
				
			if (coin != null)
			{
				coins[coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = this.transform;
				coin.transform.position = pos;
				coin.transform.localRotation = Quaternion.Euler(0f, 30* i, 0f);
				coin.name = (i + 1 + index * 100).ToString();
			}
		}
		
		yield return 1;
 	}
	
	void OnDrawGizmosSelected()
	{
		SplineController[] splines = this.gameObject.GetComponents<SplineController>();
		SplineController splineController = null;
		if(splineControllers == null)
			return;
		for (int j = 0; j < splineControllers.Length; j++)
		{
			splineController = splineControllers[j];
			if (splineController)
			{
				// The preview uses the same even percents as Coin, drawn for every assigned
				// spline.
				int steps = CoinNums;
				for (int i = 0; i < steps; i++)
				{
					float percent = i * 1.0f / (steps - 1);
					Vector3 pos = splineController.getPointAtPercent(percent);
					Gizmos.DrawIcon(pos, "coin.jpg");
				}
			}
		}
	}
}
