using UnityEngine;
using System.Collections;

/// <summary>
/// Character picker. Children of roles are ordered so that child index curRoleId - 1 is role
/// curRoleId, so role ids run from 1 to the child count.
/// </summary>
public class SelectRoleUI : MonoBehaviour {
	public GameObject buttons;
	public GameObject roles;
	private int MaxRoles;
	public UISprite selectBtn;

	private int curRoleId = 1;
	// Use this for initialization
	void Start () {
		MaxRoles = roles.transform.childCount;
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame so the button sprite follows RoleManager.self.roleId even when
		// another screen changes it.
		if (curRoleId == RoleManager.self.roleId)
			selectBtn.spriteName = "77";
		else
			selectBtn.spriteName = "76";
	}

	public void ShowRole(){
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
		if (curRoleId < MaxRoles) {
			StartCoroutine("SwitchToNextRole");
		}
	}

	/// <summary>
	/// curRoleId is only advanced after the walk-out clip finishes, so a second tap during the wait
	/// starts another coroutine that still reads the old id.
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
	}

	void OnPre(){
		if (curRoleId > 1) {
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
	}
	/// <summary>
	/// Only commits the currently shown role; nothing is saved here.
	/// </summary>
	void OnSelect() {
			RoleManager.self.roleId = curRoleId;
	}
	void OnAttri(){
		buttons.SetActive(false);
	}

	void CloseRoleInfo(){
		buttons.SetActive(true);
	}

}
