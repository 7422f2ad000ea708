/*
 * Panel for the contest. OnEnable shows a loading text, requests sign data from ChallengeManger,
 * and sets the buttons from the SDK's isJoinFIFA flag; refresh marks the data as received and
 * shows cpcount. Joining requires received data and a passing isCanJoin, and then sets isJoinFIFA.
 * The rank and reward buttons open the SDK ranking page with a ticket-count string.
 */
using UnityEngine;
using BearGame;

public class FIFAUI : MonoBehaviour {

	public static FIFAUI self;

	private bool isGotData = false;
	public GameObject joinBtn;
	public GameObject startBtn;
	public UILabel cpNumLabel;
	void Awake()
	{
		self = this;
	}
	
	void OnClose()
	{
        UIManager.self.ShowPanel(UIManager.self.FIFAUI, false);
	}
	void OnEnable()
	{
		cpNumLabel.text = "获取中";
		isGotData = false;
		ChallengeManger.self.GetSignData();
		checkBtnStatus();
	}
	
	public void refresh()
	{
		isGotData = true;
		cpNumLabel.text = "" + ChallengeManger.self.serverSignInfo.cpcount;
	}
	//判断是否可以直接开始比赛
	int isCanJoin()
	{
		Debug.Log("onJoinClick2");
		if(!PlatformSDKManager.instance.aldeniaSdk.isOpenCp)
		{
			Debug.Log("onJoinClick3");
			UIManager.self.showAlertTip("大赛尚未开放，\n请耐心等待！",3.3f);
			return -1;
		}
		if(PlatformSDKManager.instance.aldeniaSdk.cpConditions != null)
		{
			Debug.Log("onJoinClick4");
			Debug.Log(PlatformSDKManager.instance.aldeniaSdk.cpConditions);
			foreach(CPCondition condition in PlatformSDKManager.instance.aldeniaSdk.cpConditions)
			{
				Debug.Log(PlatformSDKManager.instance.aldeniaSdk.cpConditions);
				Debug.Log("onJoinClick5");
				if(condition.confitionType == CPConditionType.OWN_ROLE_COUNT)
				{
					Debug.Log("onJoinClick6");
					if(AchievementManager.self.achieveData.totalOwnRoleCount < condition.confitionCount)
					{
						Debug.Log("onJoinClick7");
						//弹出解锁一个新角色的提示框
						UIManager.self.ShowPanel(UIManager.self.FIFARoleTipUI.gameObject, true);
						// Only {x} is filled here; FIFARoleTipUI.show replaces {y} with the role
						// name.
						UIManager.self.FIFARoleTipUI.show("拥有{x}个角色才能参加！是否立即解锁{y}？".Replace("{x}",""+condition.confitionCount));
						return -2;
					}
				}else if(condition.confitionType == CPConditionType.OWN_PET_COUNT)
				{
					Debug.Log("onJoinClick8");
					if(PetEggManager.GetInstance().getPlayerEggCount() < condition.confitionCount)
					{
						Debug.Log("onJoinClick9");
						UIManager.self.showAlertTip("拥有{x}个宠物才能参加！".Replace("{x}",""+condition.confitionCount),3.3f);
						return -3;
					}
				}
			}
		}
		Debug.Log("onJoinClick10");
		return 1;
	}

	void onJoinClick()
	{
		
		Debug.Log("onJoinClick1");
		// Until refresh has run, a click only re-requests the data through OnEnable and does not
		// join.
		if(!isGotData)
		{
			OnEnable();
			return;
		}	
		int isCan = isCanJoin();
		if(isCan != 1)
		{
			return;
		}
		PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA = true;
		checkBtnStatus();
		
	}
	void onRankClick()
	{
		// The ranking page is only reachable after joining.
		if(!PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA)
		{
			UIManager.self.showAlertTip("还未参加争霸赛！",3.3f);
			return;
		}
		PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "cp", "");
	}

	private string getTicketStr()
	{
		string ticketStr = "";
		//　目前需要获取三个道具(绿色邀请函、当月搜集卡、当日搜集卡)的数量
		int itemUnkownCount1 = ItemDropMgr.GetTicket(5);
		int itemUnkownCount2 = ItemDropMgr.GetTicket(15);
		int itemUnkownCount3 = ItemDropMgr.GetTicket(30);
		// For example, counts 2, 0 and 1 give "5_2,15_0,30_1".
		ticketStr = "5_"+itemUnkownCount1+",15_"+itemUnkownCount2+",30_"+itemUnkownCount3;
		return ticketStr;
	}
	
	void onRewardClick()
	{
		PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "reward", "");
	}

	void onStartClick()
	{
        UIManager.self.ShowPanel(UIManager.self.firstUI, false);
        if (UIManager.self.MainUI != null)
            UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
		OnClose();
	}
	void checkBtnStatus()
	{
		// The join and start buttons are always opposite: exactly one shows, depending on
		// isJoinFIFA.
		joinBtn.SetActive(!PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA);
		startBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA);
	}
}
