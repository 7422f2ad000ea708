/*
 * Runs the dropped-egg panel. The static type decides whether closing returns to the pet page or
 * whether opening the egg first leaves the rank screen. Both paths end in OnClose, which destroys
 * the shown egg and hides the panel.
 */
using UnityEngine;


public class DropPetEgg : MonoBehaviour {
	public static DropPetEgg self;

	public GameObject curDropEgg;
	public int curDropEggId; 

	public static ShowType type;

	// Use this for initialization
	void Start () {
		self = this;
	}

	// Update is called once per frame
	void Update () {
	}

	void OnEnable(){
	}

	void OnClose(){
		if (curDropEgg)
			Destroy (curDropEgg);

		curDropEgg = null;
		UIManager.self.ShowPanel (gameObject, false);
		if (type == ShowType.pet) {
			UIManager.self.NewPetUI.SendMessage("showPageById",curDropEggId,SendMessageOptions.DontRequireReceiver);
			PetUI.self.bg.SetActive(true);
			if(!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			PetUI.self.dropEgg();
		}
	}

	void OnOpenEggClick()
	{
		if (type == ShowType.Rank) {
			OnMenu ();
			CancelInvoke ();
		}
		if (type == ShowType.pet) {
			PetUI.self.bg.SetActive(true);
		} else {
			UIManager.self.ShowPanel (UIManager.self.NewPetUI, true);
		}
		UIManager.self.NewPetUI.SendMessage("showPageById",curDropEggId,SendMessageOptions.DontRequireReceiver);
		// In pet mode OnClose sends showPageById again after the call above.
		OnClose ();
	}

	void OnMenu(){
		UIManager.self.ShowPanel (UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu ();
		CancelInvoke ();
	}

}
