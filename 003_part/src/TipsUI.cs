/*
 * Single tip panel: Awake sets self, and show writes the message to the label and opens the panel.
 */
using UnityEngine;

public class TipsUI : MonoBehaviour {
    public static TipsUI self;

    public UILabel label;

	private void Awake() {
		self = this;
	}

    public void show(string info) {
		label.text = info;
		UIManager.self.ShowPanel(this.gameObject, true);
    }
	
	private void OnClose() {
		UIManager.self.ShowPanel(this.gameObject, false);
	}
	
}
