/*
 * Leaderboard panel. refreshRank, skipped while the panel is hidden, redraws the list and the
 * player's own row, the countdown label and the reward buttons, and puts the online-player count
 * into the title text. The claim and last-period buttons start hidden on each enable, and
 * checkButtonStatus shows exactly one of them once reward data exists. Claiming passes the reward
 * type to SDKLinkUIManager, which opens the reward panel. updatePerSecond counts the shared
 * overTime down by one and redraws the countdown.
 */
using UnityEngine;
using System.Collections;

public class RankPanel : MonoBehaviour {
	public ListViewGroup listView;
	public ListViewItem myRank;
	public UILabel overTimeLabel;

	private int lastImg = -1;
	private int curImg = -1;
	private bool formRight = true;

	public GameObject getButton;
	public GameObject lastButton;
	
	public Material[] imageMats;
	public GameObject[] imgs;
	private string txt = "实时排行榜 共有<x>玩家在线";
	public UILabel curRankLabel;

	public void OnEnable(){
		getButton.SetActive(false);
		lastButton.SetActive(false);
	}

	public void refreshRank(){
		if(!gameObject.activeInHierarchy)
			return;
		listView.refresh();
		myRank.refesh();
		refreshOverTime();
		checkButtonStatus();
		curRankLabel.text = txt.Replace("<x>", PlatformSDKManager.instance.aldeniaSdk.curUserCount + "");
	}

	void checkButtonStatus(){
		if(PlatformSDKManager.instance.aldeniaSdk.reward != null){
			AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;
			// Any pending real or in-game reward enables the claim button; otherwise the button
			// that requests rank data with argument 1 is shown.
			if(reward.realReward != null || reward.gameReward != null){
				getButton.SetActive(true);
				lastButton.SetActive(false);
			}else{
				getButton.SetActive(false);
				lastButton.SetActive(true);
			}
		}
	}

	void loadRewardImages(){
	}

	IEnumerator loadRewardImge(Material mat, string imagePath){
		WWW w = new WWW(imagePath);
		yield return w;
		mat.mainTexture = w.texture;
	}

	public void onGoClick(){
		UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject,true);
	}

	string getTicketStr(){
		string txt = "";
		// Pairs wheel sizes 5, 15 and 30 with their ticket counts, giving text such as
		// 5_2,15_0,30_1.
		int wheel05 	= ItemDropMgr.GetTicket(5);
		int wheel15 	= ItemDropMgr.GetTicket(15);
		int wheel30 	= ItemDropMgr.GetTicket(30);
		txt = "5_"+wheel05+",15_"+wheel15+",30_"+wheel30;
		return txt;
	}

	public void OnClose(){
		onCloseClick();
	}

	public void onCloseClick(){
		CancelInvoke();
		UIManager.self.ShowPanel(this.gameObject,false);
	}
	
	public void onDetailClick(){
	}
	
	public void onBackClick(){
		CancelInvoke();
		gameObject.SetActive(false);
	}

	public void onLastClick(){
		PlatformSDKManager.instance.getRealRank(1);
	}
	
	public void onGetRewardClick(){
		// Swaps to the last button before opening the reward panel, so claim cannot be pressed
		// again until checkButtonStatus runs.
		getButton.SetActive(false);
		lastButton.SetActive(true);
		SDKLinkUIManager.instance.showReward(getRewardType());
	}

	int getRewardType(){
		// Real rewards take precedence: both present gives 2, only an in-game reward gives 1 and
		// neither gives 0, which RewardPanel.show ignores.
		AldeniaReward reward = PlatformSDKManager.instance.aldeniaSdk.reward;
		if(reward.realReward != null)
			return 2;
		else if(reward.gameReward != null)
			return 1;
		return 0;
	}

	void refreshOverTime(){
		int overTime = PlatformSDKManager.instance.aldeniaSdk.overTime;
		// A zero or negative remainder shows an all-zero countdown and cancels every Invoke repeat
		// on this component, which stops any updatePerSecond cycle.
		if(overTime <= 0){
			overTimeLabel.text = "抽奖倒计时: 00天:00时00分";
			CancelInvoke();
			return;
		}
		// Integer division truncates before CeilToInt, so each part is floored: 90061 seconds
		// gives 1 day, 1 hour and 1 minute, and the leftover second is dropped.
		int days =  Mathf.CeilToInt(overTime / (24 * 3600));
		overTime = Mathf.CeilToInt(overTime % (24 * 3600));
		int hours = Mathf.CeilToInt(overTime / 3600);
		overTime = Mathf.CeilToInt(overTime % (3600));
		int minutes = Mathf.CeilToInt(overTime / 60);

		overTimeLabel.text = "大奖倒计时:" + days + "天" + hours + "时" + minutes + "分";
	
	}

	void updatePerSecond(){
		PlatformSDKManager.instance.aldeniaSdk.overTime --;
		refreshOverTime();
	}

	void Start () {
		
	}

	void next(){
		if(!gameObject.activeInHierarchy)
			return;
		lastImg = curImg;
		curImg += 1;
		if(curImg >= imgs.Length){
			curImg = 0;
		}
		formRight = true;
		changeImg();
	}

	void last(){
		if(!gameObject.activeInHierarchy)
			return;
		lastImg = curImg;
		curImg -= 1;
		if(curImg < 0){
			curImg = imgs.Length - 1;
		}
		formRight = false;
		changeImg();
	}
	
	void changeImg(){
		if(curImg < 0 || curImg > imgs.Length)
			return;
		if(formRight){
			// Each pass lays out indices 0 to 4 at 240-unit spacing centred on index 2 (from -480
			// to 480), parks the rest at twice the screen width, and rotates the array left by one
			// so the first image moves to the end.
			Vector3 offVector = new Vector3(200,0,0);
			GameObject rmObj = null;
			for(int i = 0; i < imgs.Length; i ++){
				if(Mathf.Abs(i - 2) <= 2)
					TweenPosition.Begin(imgs[i], 0.3f, offVector * (i - 2) * 1.2f);
				else
					imgs[i].transform.localPosition = new Vector3(Screen.width * 2, 0, 0);
				if(rmObj == null)
					rmObj = imgs[i];
				if(i < imgs.Length - 1)
					imgs[i] = imgs[i + 1];
				else
					imgs[i] = rmObj;
			}
		}
	}
	
	IEnumerator loadImgs(){
		string[] paths = new string[]{"1","2","3","4","5","6"};
		for(int i = 0; i < imgs.Length; i++){
			Texture img = Resources.Load("scoreCount/" + paths[i]) as Texture;
			// Loads one texture per frame from the scoreCount resources, in array order.
			yield return 1;
			imgs[i].renderer.material.mainTexture = img;
		}
	}
}
