/*
 * Role-selection carousel: the children of `roles` are the roles in order, and curRoleId is a
 * 1-based index into them. Next and previous taps start a coroutine that plays the walk-out clip,
 * swaps which child is active, and then plays walk-in followed by idle. `switching` blocks further
 * taps until that coroutine finishes. Selecting writes curRoleId to RoleManager, and Update swaps
 * the button sprite to show whether the displayed role is the selected one.
 */
using UnityEngine;
using System.Collections;

public class SelectRoleUI : MonoBehaviour {
	public GameObject buttons;
	public GameObject roles;
	private int MaxRoles;
	public UISprite selectBtn;

	private int curRoleId = 1;
	private bool switching = false;
	// Use this for initialization
	void Start () {
		// Read once at Start, so children added to `roles` afterwards cannot be reached by OnNext.
		MaxRoles = roles.transform.childCount;
	}
	
	// Update is called once per frame
	void Update () {
		if (curRoleId == RoleManager.self.roleId)
			selectBtn.spriteName = "77";
		else
			selectBtn.spriteName = "76";
	}

	public void ShowRole(){
		// Converts the 1-based id to a child index, so role 1 is child 0.
		GameObject obj = roles.transform.GetChild(curRoleId - 1).gameObject;
		obj.SetActive(true);

		obj.animation.Play ("WalkIntoMirror");
		obj.animation.PlayQueued("Idle");
	}

	public void HideRole(){
		GameObject obj = roles.transform.GetChild(curRoleId - 1).gameObject;
		obj.SetActive(false);
	}

	void OnNext(){
		if (!switching && curRoleId < MaxRoles) {
			switching = true;
			StartCoroutine("SwitchToNextRole");
		}
	}

	/// <summary>
	/// curRoleId is only advanced after the walk-out clip finishes, so taps during the switch
	/// are ignored until it completes.
	/// </summary>
	IEnumerator SwitchToNextRole(){
		
		GameObject obj = roles.transform.GetChild(curRoleId - 1).gameObject;
		obj.animation.Play ("WalkOutMirror");
		yield return new WaitForSeconds(obj.animation["WalkOutMirror"].length);
			obj.SetActive(false);
			curRoleId++;
			obj = roles.transform.GetChild(curRoleId - 1).gameObject;
			obj.SetActive(true);

		//播放角色的语音
		MusicManager.self.PlayRoleMusic(true, RoleUI.self.curRoleId);

		obj.animation.Play ("WalkIntoMirror");
		obj.animation.PlayQueued("Idle");
		switching = false;
	}

	void OnPre(){
		if (!switching && curRoleId > 1) {
			switching = true;
			StartCoroutine("SwitchToPreRole");
		}
	}

	IEnumerator SwitchToPreRole(){
		
		GameObject obj = roles.transform.GetChild(curRoleId - 1).gameObject;
		obj.animation.Play ("WalkOutMirror");
		yield return new WaitForSeconds(obj.animation["WalkOutMirror"].length);
			obj.SetActive(false);
			curRoleId--;
			obj = roles.transform.GetChild(curRoleId - 1).gameObject;
			obj.SetActive(true);
		
		obj.animation.Play ("WalkIntoMirror");
		obj.animation.PlayQueued("Idle");
		switching = false;
	}

	void OnDisable(){
		// Deactivating the object stops its coroutines. Without this reset, a switch cut short
		// would leave the flag set and block every later tap.
		switching = false;
	}
	void OnSelect() {
			RoleManager.self.roleId = curRoleId;
	}
	void OnAttri(){
		// Hides the navigation buttons while the attribute view is open; CloseRoleInfo brings them
		// back.
		buttons.SetActive(false);
	}

	void CloseRoleInfo(){
		buttons.SetActive(true);
	}

}
