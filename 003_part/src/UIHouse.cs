/*
 * House scene that shows only the selected role's model, seated. Roles has children named by
 * 1-based role id, so roleId 0 maps to child "1" and animation "Sit1". StartGameAnim runs a
 * coroutine that plays the look-left animation, switches music, sets the END state, hides the
 * house and starts a video. Mirror and prop panels open and close through flag-guarded animations.
 */
using UnityEngine;
using System.Collections;

public class UIHouse : MonoBehaviour {
	public static UIHouse instance;
	public GameObject xiongDa;
	public GameObject xiongEr;
	public GameObject Roles;
	public SelectRoleUI selectRole;
	public GameObject mirror;
	public GameObject PropPanel;
	public GameObject startBtn;
	
	bool isMirrorOpen = false;
	bool isPropOpen = false;
	
	public void PlayBearScare() {
		xiongDa = Roles.transform.FindChild((RoleManager.self.roleId + 1).ToString()).gameObject;
		xiongDa.animation.CrossFade("LookLeft");
	}
	
	public void StartGameAnim() {
		StartCoroutine("PlayAnim");
	}
	
	void Update() {
		// Each frame xiongEr is hidden while RoleUI's current role id is 1 and shown otherwise,
		// including when RoleUI.self is null.
		if (RoleUI.self != null && RoleUI.self.curRoleId == 1) {
			if (xiongEr.activeSelf) xiongEr.SetActive(false);
		} else {
			if (!xiongEr.activeSelf) xiongEr.SetActive(true);
		}
		
	}
	
	IEnumerator PlayAnim() {
		// Waits 0.4 s before the look-left crossfade, then 1.2 s more before the music switch and
		// scene change.
		yield return new WaitForSeconds(0.4f);
		PlayBearScare();	
		yield return new WaitForSeconds(1.2f);
		MusicManager.self.PauseBackMusic();
		MusicManager.self.PlayShulinBGM();
		Master.gameState = GameState.END;
		
		UIManager.self.ShowPanel(UIManager.self.House, false);
		BearUIManager.getInstance().mInf.StartVideo();
	}
	
	void Awake() {
		instance = this;
	}
	
	void OnEnable() {
		ShowXiongDa();
	}
	
	/// <summary>
	/// Shows or hides a shoe on the house model of the role it belongs to (that model's child
	/// named PlayerData.transShoesName).
	/// </summary>
	public void SetShoesShowAndHide(int shoeId, bool isShow) {
		ShoesItem item = ShoesUI.GetShoesItemById(shoeId);
		if (item == null)
			return;
		Transform role = Roles.transform.FindChild((item.bindRoleId + 1).ToString());
		BearGameManager.getInstance().mInf.SetShoesShowAndHide(role.gameObject, isShow);
	}
	
	public void Reset() {
		ShowXiongDa();
	}
	
	public void StartBtnAnim() {	
			startBtn.SetActive(true);
			startBtn.AddComponent<TextureMove>();
	}
	
	public void OpenMirror() {
		// The flag turns repeated opens into no-ops, so OpenMirror plays only when closed and
		// CloseMirror only when open; the prop methods work the same way.
		if (!isMirrorOpen) {
			isMirrorOpen = true;
			mirror.animation.Play("OpenMirror");
		}
	}
	
	public void CloseMirror() {
		if (isMirrorOpen) {
			isMirrorOpen = false;
			mirror.animation.Play("CloseMirror");
		}
	}
	
	public void OpenProp() {
		if (!isPropOpen) {
			isPropOpen = true;
			PropPanel.animation.Play("OpenProp");
		}
	}
	
	public void CloseProp() {
		if (isPropOpen)  {
			isPropOpen = false;
			PropPanel.animation.Play("CloseProp");
		}
	}
	
	public void HideXiongDa() {
		selectRole.ShowRole();
	}
	
	public void ShowXiongDa() {
		for (int i = 0, cnt = RoleManager.self.roleCount; i < cnt; ++i) {
			// Activates only the child whose index matches roleId and hides every other role
			// model.
			Roles.transform.FindChild((i + 1).ToString()).gameObject.SetActive(i == RoleManager.self.roleId);
		}
		xiongDa = Roles.transform.FindChild((RoleManager.self.roleId + 1).ToString()).gameObject;
		xiongDa.animation.Play("Sit" + (RoleManager.self.roleId + 1));
	}
}
