/*
 * A double-coin pickup. With isRandom set, it stays active only on a 20% roll with no prop time
 * running. On touch it plays effect and sound, is destroyed and starts double-coin mode.
 */
using UnityEngine;

public class DoubleCoinItem : MonoBehaviour {

	public bool isRandom = true;
	
	void OnEnable()
	{
		if(isRandom)
		{
			if(Random.Range(0, 100) < 20 && BearGameManager.getInstance().mInf.GetPropTime() == 0)
				this.gameObject.SetActive(true);
			else
				this.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			this.gameObject.SetActive(false);
			PlayerControl.self.createAwardSpard();
			MusicManager.self.PlayCoin();
			Destroy(this.gameObject);
			BearGameManager.getInstance().mInf.StartDoubleCoin();
		}
	}
}
