/*
 * One leaderboard row: Awake finds the child labels and shows placeholders, and refesh fills them
 * either from a given entry or from the current player's stored rank info.
 */
using UnityEngine;

public class ListViewItem : MonoBehaviour {
	
	private UILabel nameLabel;
	private UILabel scoreLabel;
	private UILabel rankLabel;

	public bool userRank = false;
	
	public void refesh()
	{
		// Without stored player info, it submits a score instead: the game score scaled by 1 +
		// level/100 and floored, so 1000 at level 20 gives 1200.
		if(PlatformSDKManager.instance.aldeniaSdk.mUserInfo == null){
			PlatformSDKManager.instance.aldeniaSdk.addRankData((Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel/100f))).ToString());
		}else{
			AldeniaUserInfo info = PlatformSDKManager.instance.aldeniaSdk.mUserInfo;
			nameLabel.text = "我";
			scoreLabel.text = info.score??"";
			rankLabel.text  = info.rank + "";
		}
	}
	
	public void refesh(AldeniaUserInfo info)
	{
		rankLabel.text = info.rank + "";
		nameLabel.text = info.nickName??"";
		scoreLabel.text = info.score??"";
	}
	
	void Awake()
	{
		nameLabel  = transform.FindChild("nameLabel").GetComponent<UILabel>();
		scoreLabel = transform.FindChild("scoreLabel").GetComponent<UILabel>();
		nameLabel.text  = "--";
		scoreLabel.text = "--";
		if(userRank){
			rankLabel  = transform.FindChild("rankLabel").GetComponent<UILabel>();
			rankLabel.text = "--";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
