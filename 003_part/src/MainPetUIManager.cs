/*
 * Toggles panels active or inactive and, in HitTest, turns a screen tap into an egg choice. A ray
 * from the NGUI camera that hits an object tagged PetEgg has its parent's name parsed as the egg
 * number, which is stored in JieYingUI.id before PetUI opens the panel.
 */
using UnityEngine;

public class MainPetUIManager : MonoBehaviour {
	public static MainPetUIManager self;

	public GameObject Jieying;
	public GameObject petPanel;
	public GameObject MainUIPanel;

	Ray ray;
	RaycastHit hit;

	// Use this for initialization
	void Start () {
		self = this;
	}

	public void ShowPanel(GameObject panel){
		panel.SetActive (true);
	}

	public void HidePanel(GameObject panel){
		panel.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	}

	void HitTest(Vector3 screenPos){
		ray = NGUITools.FindCameraForLayer (LayerMask.NameToLayer("NGUI")).ScreenPointToRay(screenPos);  
		if(Physics.Raycast(ray,out hit)){
			if (hit.transform.CompareTag ("PetEgg")) {
				JieYingUI.id = int.Parse(hit.transform.parent.name);
				Debug.Log (JieYingUI.id);
				if(PetUI.self)
					PetUI.self.showJianYingPanel ();
			}
		}
	}
}
