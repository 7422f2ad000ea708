/*
 * Shows a ranking reward from the shared reward data: type 1 lists in-game rewards, and type 2
 * asks for contact details for a real reward. Name and phone are typed through the on-screen
 * keyboard, and focus records which label Update should fill when input finishes. Submitting or
 * receiving reports to PlatformSDKManager and clears the matching reward field; submit then
 * reopens the panel for whatever reward remains.
 */
using UnityEngine;

public class RewardPanel : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel inputTipsLabel;
	public UILabel rewardTipsLabel;
	public UILabel phoneLabel;
	public UILabel numLabel;

	private iPhoneKeyboard keyboard;
	private int focus = 0;

	public GameObject rewardGroup;
	public GameObject inputGroup;
	public GameObject[] itemicons;

	public static RewardPanel instance;

	void Start () {
		// The static instance is set in Start, so it is null before this object's first frame.
		instance = this;
	}

	void onCloseInputClick(){
		inputGroup.SetActive(false);
	}

	public void show(int type)
	{
		if(type == 0)
			return;
		Debug.Log("showRewardType:" + type);
		AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;
		if(type == 1){
			inputTipsLabel.text = "";
			inputGroup.SetActive(false);
			rewardGroup.SetActive(true);
			string rewardMsg = "获得:";
			if(reward != null && reward.gameReward != null){
				if(reward.gameReward.gold > 0){
					itemicons[0].SetActive(false);
					itemicons[1].SetActive(true);
					// Diamonds swap the icons and set the count label; a later items list
					// overwrites that count with the first item's count.
					numLabel.text = reward.gameReward.gold + "";
					rewardMsg = rewardMsg + "钻石 x" + reward.gameReward.gold +".";
				}
				if(reward.gameReward.items != null){
					int max = reward.gameReward.items.Length;
					for(int i = 0; i < max; i++){
						// Item id 9 gets its own label as a draw chance, and other items are
						// listed by id and count.
						if(reward.gameReward.items[i].itemID + "" == "9"){
							rewardMsg = rewardMsg + "抽奖机会 x" + reward.gameReward.items[i].itemCount +".";
						}else{
							rewardMsg = rewardMsg + "道具" + reward.gameReward.items[i].itemID + " x" + reward.gameReward.items[i].itemCount +".";
						}
					}
					numLabel.text = reward.gameReward.items[0].itemCount + "";
				}
				Debug.Log("rewardMsg:" + rewardMsg);
				rewardTipsLabel.text = rewardMsg;
			}
		}else if(type == 2){
			rewardTipsLabel.text = "";
			Debug.Log("rewardMsg:" + reward.realReward.msg);
			inputGroup.SetActive(true);
			rewardGroup.SetActive(false);
			inputTipsLabel.text = reward.realReward.msg??"";
		}
	}

	public void onNameSpClick(){
		focus = 1;
		keyboard = iPhoneKeyboard.Open(nameLabel.text);
	}

	public void onPhoneSpClick(){
		focus = 2;
		keyboard = iPhoneKeyboard.Open(phoneLabel.text, iPhoneKeyboardType.NumberPad);
	}

	public void onSubmitClick(){

		PlatformSDKManager.instance.getRankReward(phoneLabel.text);
		inputGroup.SetActive(false);
		if(PlatformSDKManager.instance.aldeniaSdk.reward != null)
			PlatformSDKManager.instance.aldeniaSdk.reward.realReward = null;
		Debug.Log("SDKLinkUI.instance.showReward:" + getRewardType());
		SDKLinkUIManager.instance.showReward(getRewardType());

	}

	int getRewardType(){
		AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;
		if(reward.realReward != null)
			return 2;
		else if(reward.gameReward != null)
			return 1;
		return 0;
	}

	public void onRecieveClick(){
		PlatformSDKManager.instance.getRankReward("");
		rewardGroup.SetActive(false);
		if(PlatformSDKManager.instance.aldeniaSdk.reward != null)
			PlatformSDKManager.instance.aldeniaSdk.reward.gameReward = null;
	}

	void Update () {
		if(focus != 0){
			// keyboard.done is polled each frame; focus 1 writes the name label and focus 2 the
			// phone label, then focus resets so the text is copied only once.
			if(keyboard.done){
				if(focus == 1){
					nameLabel.text  = keyboard.text;
				}else if(focus == 2){
					phoneLabel.text = keyboard.text;
				}
				focus = 0;
			}
		}
	}
}
