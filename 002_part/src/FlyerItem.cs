/*
 * A flyer pickup that, with isRandom set, stays active only on a 20% roll. On touch it is
 * destroyed, starts flyer mode and flight at speed 50 and gravity 30 for the prop time, prepares
 * the next map for flying, and records the prop.
 */
using UnityEngine;
using Bear;

public class FlyerItem : MonoBehaviour {

	public bool isRandom = true;
	
	void OnEnable()
	{
		if(isRandom)
		{
			if(Random.Range(0, 100) < 20)
				this.gameObject.SetActive(true);
			else
				this.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			PlayerControl.self.createAwardSpard();
			MusicManager.self.PlayCoin();
			Destroy(this.gameObject);
			BearGameManager.getInstance().mInf.StartFlyer();
			PlayerControl.self.StartFly(50f, 30f, BearGameManager.getInstance().mInf.GetPropTime(), 1);
			MapManager.self.CheckNextMapForFly();
			BearGameManager.getInstance().mInf.CollectProp(PropType.PROP_FYER);
			MusicManager.self.PlayFly();
			
			

		}
	}
}
