/*
 * Places a box of reward coins along child splines. When the object is enabled, coins are taken
 * from the AssetManager pool and laid out hidden. When the player touches the box, they are
 * revealed spline by spline, and on disable they go back to the pool. Awake caches one
 * SplineController per child of coin, and CreateCoins reads that cache and the coins grid.
 * Touching the box also makes the parent's ObjectUtil hide the normal coins and switches off the
 * listed obstacles.
 */
using UnityEngine;
using System.Collections;
using Bear;
public class CoinBox : MonoBehaviour {
	/// <summary>
	/// Fetched from the parent on each enable; without an ObjectUtil on the parent, the box ignores
	/// the player.
	/// </summary>
	ObjectUtil objUtil;
	/// <summary>
	/// Set to 0 in Awake and overwritten for each spline in CreateCoins, so the Inspector value is
	/// not kept.
	/// </summary>
	public int coinCount = 3;
	public int coinRow = 30;
	public int coinColumn = 3;
	
	private int controllerCount;
	private SplineController[] coinControllers;
	public GameObject[] hideObjstacles;
	public GameObject coin;
	public GameObject box;
	GameObject[,] coins;
	
	public void Awake(){
		// The grid is indexed [spline, coin on that spline], so coinRow bounds the number of
		// splines and coinColumn the coins per spline; a spline yielding more than coinColumn
		// coins is capped at coinColumn.
		coins = new GameObject[coinRow, coinColumn];
		coinCount = 0;
		// controllerCount must not exceed coinRow, or the grid's first index goes out of range in
		// CreateCoins.
		controllerCount = coin.transform.childCount;
		
		if (controllerCount > 0)
		{
			coinControllers = new SplineController[controllerCount];
			for (int i = 0; i < controllerCount; i++ )
				coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
		}
	}
	public void OnEnable(){	
		// The box is shown again on each enable because touching it hides it.
		box.SetActive(true);
		objUtil = gameObject.transform.parent.transform.GetComponent<ObjectUtil>();
		StartCoroutine(CreateCoins());
	}
	public void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			if(objUtil != null){
				objUtil.HideNormalCoins();
				ShowRewardCoins();
				HideObstacles();
				box.SetActive(false);
			}	
		}
	}
	public void HideObstacles(){
		if(hideObjstacles != null){
			for(int i = 0 ;i<hideObjstacles.Length;i++){
				if(hideObjstacles[i] != null){
					hideObjstacles[i].SetActive(false);
				}
			}
		}
	}
	
	private void OnDrawGizmosSelected()
	{
		// The spline cache is rebuilt here rather than relying on Awake having run.
		controllerCount = coin.transform.childCount;	
		
		if (controllerCount > 0)
		{
			coinControllers = new SplineController[controllerCount];
			for (int i = 0; i < controllerCount; i++ )
				coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
		}
		
		SplineController splineController = null;
		for (int j = 0; j < controllerCount; j++)
		{
			splineController = coinControllers[j];
			if (splineController)
			{
				splineController.Setup(true);
				int steps = Mathf.FloorToInt(splineController.Duration);
				for (int i = 0; i < steps; i++)
				{
					float percent = i * 1.0f / (steps - 1);
					Vector3 pos = splineController.getPointAtPercent(percent);
					Gizmos.DrawIcon(pos, "coin.png");
				}
			}
		} 
	}
	IEnumerator CreateCoins()
	{
		
		for(int controlIndex = 0; controlIndex < controllerCount; controlIndex++)
		{
			SplineController sc = coinControllers[controlIndex];
			sc.Setup(true);
			// Duration 4.7 floors to 4, capped at coinColumn (3): coins at percents 0, 1/2, 1.
			coinCount = Mathf.Min(Mathf.FloorToInt(sc.Duration), coinColumn);
			for (int i = 0; i < coinCount; i++)
			{
				coins[controlIndex, i] = AssetManager.self.GetCoin();
				coins[controlIndex, i].transform.rotation = sc.getQuaternionAtPercent(i * 1.0f/(coinCount-1));
				coins[controlIndex, i].transform.position = sc.getPointAtPercent(i * 1.0f/(coinCount-1));
				coins[controlIndex, i].SetActive(false);
			}
			// Yielding after each spline spreads the pool requests over frames, one spline per
			// frame.
			yield return 1;
		}
	}
	public void ShowRewardCoins()
	{
		StartCoroutine(RewardCoins());
	}
	IEnumerator RewardCoins()
	{
		// Rows are revealed one every 0.07 seconds, each with a coin sound. Empty slots are
		// skipped, so rows past the last spline only add a sound and a delay.
		for (int controlIndex = 0; controlIndex < coinRow; controlIndex++)
		{
			for (int i = 0; i < coinColumn; i++)
			{
				if (coins[controlIndex, i] != null)
					coins[controlIndex, i].SetActive(true);
			}
			
			MusicManager.self.PlayCoin();
			yield return new WaitForSeconds(0.07f);
		}
	}
	void ReturnCoinToPoor()
	{
		for (int controlIndex = 0; controlIndex < coinRow; controlIndex++)
		{
			for (int i = 0; i < coinColumn; i++)
			{
				if (coins[controlIndex, i] != null)
				{
					AssetManager.self.PutbackCoin(coins[controlIndex, i]);
					// Clearing the slot keeps a later disable from returning the same coin twice.
					coins[controlIndex, i] = null;
				}
			}
					
		}
	}
	
	public void OnDisable()
	{
		ReturnCoinToPoor();
	}
}
