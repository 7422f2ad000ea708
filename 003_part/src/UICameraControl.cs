using UnityEngine;

public class UICameraControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Restores the home character and stops the camera animation before the main menu is shown
	/// again.
	/// </summary>
	public void ShopBackMain() {
		this.transform.parent.GetComponent<UIHouse>().ShowXiongDa();
		UIManager.self.UICamera.animation.Stop();
		UIManager.self.ShowPanel(UIManager.self.MainUI, true);
	}

    public void ShowMainUI() {
        UIManager.self.ShowPanel(UIManager.self.MainUI, true);
    }
}
