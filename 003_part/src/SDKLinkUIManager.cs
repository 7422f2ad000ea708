/*
 * Scene-wide entry point, registered as instance in Awake, that forwards rank, reward and
 * exchange-banner requests to its assigned panels. showRank goes through the channel SDK, so a
 * channel such as CMSDK can show a native leaderboard instead.
 */
using UnityEngine;

public class SDKLinkUIManager : MonoBehaviour
{	
	public static SDKLinkUIManager instance;
	public RankPanel rankPanel;
	public RewardPanel rewardPanel;
	public ExchangeBannerPanel exchangeBannerPanel;
	public ActivityPanel activityPanel;
	
	public void showExchangeBanner(int imgId, int count){
		exchangeBannerPanel.show(imgId, count);
	}
	
	public void refreshExchangeBanner(string key, string des){
		exchangeBannerPanel.refresh(key, des);
	}
	
	public void showRank(){
		PlatformSDKManager.instance.channelSDK.showRankUI();
	}

	string getTicketStr(){
		string txt = "";
		int wheel05 	= ItemDropMgr.GetTicket(5);
		int wheel15 	= ItemDropMgr.GetTicket(15);
		int wheel30 	= ItemDropMgr.GetTicket(30);
		txt = "5_"+wheel05+",15_"+wheel15+",30_"+wheel30;
		return txt;
	}

	public void refreshRank(){
		rankPanel.refreshRank();
	}

	public void showReward(int type){
		rewardPanel.show(type);
	}

	void Awake()
	{
		instance = this;
	}
	
}
