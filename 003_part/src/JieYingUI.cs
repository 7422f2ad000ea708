/*
 * Shows the detail panel for the pet egg numbered by the static id. Each time the object is
 * enabled it looks that egg up in PetEggManager and picks one of two layouts: a collected egg gets
 * its own texture, the Sure button and a list of its stats, and an uncollected egg gets a shared
 * texture, the GoCollect button and a red hint. Sure and Close hide it through MainPetUIManager.
 */
using UnityEngine;

public class JieYingUI : MonoBehaviour {
	public static JieYingUI self;

	/// <summary>
	/// Set by MainPetUIManager.HitTest from the tapped egg before the panel is shown; OnEnable
	/// turns it into the string key PetEggManager uses.
	/// </summary>
	public static int id = 1;

	// Use this for initialization
	void Start () {
		self = this;
	}

	void Sures(){
		gameObject.SetActive (false);
	}

	void OnEnable(){
		transform.FindChild ("Name").GetComponent<UILabel>().text = PetEggManager.GetInstance().GetPetEgg (id+"").name;
		if (PetEggManager.GetInstance ().GetPetEgg (id +"").isCollected == 1) {
			if(!transform.FindChild ("Plane").gameObject.activeSelf)
				transform.FindChild ("Plane").gameObject.SetActive (true);
			// The path follows id, so egg 3 loads "PetEggs/petjianying3".
			transform.FindChild ("Plane").renderer.material.mainTexture = (Texture)Resources.Load("PetEggs/petjianying"+id);
			transform.FindChild ("GoCollect").gameObject.SetActive (false);
			transform.FindChild ("Sure").gameObject.SetActive (true);
			SetCollectedEggProperties (PetEggManager.GetInstance().GetPetEgg (id +""));
		} else {
			if(!transform.FindChild ("Plane").gameObject.activeSelf)
				transform.FindChild ("Plane").gameObject.SetActive (true);
			transform.FindChild ("Plane").renderer.material.mainTexture = (Texture)Resources.Load("PetEggs/wenhaodan");
			transform.FindChild ("GoCollect").gameObject.SetActive (true);
			transform.FindChild ("Sure").gameObject.SetActive (false);
			SetWenEggProperties ();
		}

		transform.FindChild ("role").GetComponent<UISprite> ().depth = 2;
		transform.FindChild ("role").GetComponent<UISprite> ().MakePixelPerfect ();
	}

	void SetCollectedEggProperties(PetEggNode petEgg){
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text = "属性\n";
		if (petEgg.defend != 0) {
			transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().text += "抵挡受伤一次\n";
		}
		if (petEgg.revive != 0) {
			transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().text += "免费复活一次\n";
		}
		if (petEgg.gold != 0) {
			transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().text +="金币加成: "+ petEgg.gold+"%\n";
		}
		if (petEgg.score != 0) {
			transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().text +="积分加成: "+ petEgg.score+"%\n";
		}
		transform.FindChild ("PropertyLabel").GetComponent<UILabel>().text += "未孵化\n";
		// Honey still needed is hatchHoney minus hatchHoneyUsed, so an egg needing 10 with 4 fed
		// shows 6.
		transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().text +="孵化需要"+ (petEgg.hatchHoney-petEgg.hatchHoneyUsed)+"个蜂蜜";

	}

	void SetWenEggProperties(){
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text = "未收集\n\n";
		transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().text += "在游戏中收集宝箱有几率获得宠物蛋。";
		transform.FindChild ("PropertyLabel").GetComponent<UILabel> ().color = new Vector4 (1,0,0,1);
	}

	void Close(){
		MainPetUIManager.self.HidePanel (gameObject);
	}

	void Sure(){
		Close ();
	}

	/// <summary>
	/// OnShop goes to the main UI only when it exists; the new-pet panel opens either way.
	/// </summary>
	void GoCollect(){
		if(UIManager.self.MainUI!=null)
			UIManager.self.MainUI.SendMessage ("OnShop", SendMessageOptions.DontRequireReceiver);
		UIManager.self.ShowPanel (UIManager.self.NewPetUI,false);
	}
}
