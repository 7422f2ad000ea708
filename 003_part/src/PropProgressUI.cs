/*
 * Shows the active power-up as a fill bar with its icon, reading PropManager's state on enable and
 * every frame.
 */
using UnityEngine;

public class PropProgressUI : MonoBehaviour {
	
	public UISprite progress;
	public UISprite icon;
	public UILabel time;
	void Start () {
		
	}
	
	/// <summary>
	/// Priority is magnet, then flyer, then double coin. With none active, the icon keeps its
	/// previous sprite.
	/// </summary>
	void OnEnable(){
		if(PropManager.self.isMagnet)
			icon.spriteName = "201406191634";
		else if(PropManager.self.isFlyer)
			icon.spriteName = "201406191633";
		else if(PropManager.self.isDoubleCoin)
			icon.spriteName ="201406191623";
	}
	// Update is called once per frame
	void Update () {
		progress.fillAmount = PropManager.self.GetpropPercent();
		if(PropManager.self.isMagnet)
			icon.spriteName = "201406191634";
		else if(PropManager.self.isFlyer)
			icon.spriteName = "201406191633";
		else if(PropManager.self.isDoubleCoin)
			icon.spriteName ="201406191623";
	}
}
