/*
 * Drives a day-by-day daily-task panel. When enabled, it textures the jewel fragment slots and
 * greys out those with no selections today. It also marks the current login day and its completion
 * check, and fills in each day's reward count. OnGetReward claims the reward: it needs Refresh to
 * have filled rewardInfo first, and it saves completion to PlayerPrefs, which Refresh reads back
 * on the next open. From the fifth day on, a random jewel item is granted and handed to the reward
 * panel through JewelManager.rewardInfoStr.
 */
using UnityEngine;

public class EverydayTaskUI : MonoBehaviour
{
    public UITexture[] fragmentsUITex;
    public GameObject[] greyBgs;

    public GameObject[] todays;
    public GameObject[] otherdays;
    public GameObject[] checks;

    public GameObject GetRewardButton, GotRewardButton;

    public UILabel[] rewardCount;
    public UILabel countdonw;

    public GameObject fifthDayEffect;

	string[] rewardInfo;
	/// <summary>
	/// Fallback rewards used when no activity is open, one "itemId_count" string per day, indexed
	/// by loginDay - 1.
	/// </summary>
	string[] localRewardsInfo = new string[5]{"2_500","2_1000","2_1500","2_2000","2_2500"};

    /// <summary>
    /// Seconds left in the day, set by testCountDown and decremented once per second by
    /// SetTodayCountDown.
    /// </summary>
    int leftSeconds = 0;
    string todayCountDown = "";
    public void OnEnable()
    {
		LoadImage ();
		Refresh ();
		// Cancelling first keeps a re-enabled panel from stacking a second repeating invoke; the
		// first call runs at once, then every second.
		CancelInvoke("SetCountdown");
		InvokeRepeating("SetCountdown",0,1.0f);
    }

    public void Update()
    {
        // The label is only overwritten when the countdown string is non-empty, so otherwise it
        // keeps its last text.
        if(JewelManager.instance.jewelImpl.GetTodayCountDown() != "")
        {
            countdonw.text = "时间：" + JewelManager.instance.jewelImpl.GetTodayCountDown();
        }
    }
    
    void LoadImage()
    {
        // Slot i shows jewelTex[i] and is treated as JewelType i, so greyBgs and jewelTex need at
        // least as many entries as fragmentsUITex; the grey cover shows when today's select count
        // for that type is 0.
        for(int i = 0; i < fragmentsUITex.Length; ++i)
        {
            fragmentsUITex[i].mainTexture = JewelManager.instance.jewelTex[i];
            if(JewelManager.instance.GetTodaySelectCount((JewelType)i) == 0)
            {
                greyBgs[i].SetActive(true);
            }
            else
            {
                greyBgs[i].SetActive(false);
            }
        }
    }

    void Refresh()
    {
        // Completion is reloaded from PlayerPrefs, where OnGetReward stores 1; a missing key
        // defaults to 0, meaning not completed.
        JewelManager.instance.isCompleteTodayTask = PlayerPrefs.GetInt("isCompleteTodayTask",0)==1;
		string itemCount = "";
        for (int i = 0; i < todays.Length; ++i )
        {
            // loginDay is 1-based: with loginDay 3, only index 2 gets the today view and the
            // completion check, and every other index gets the other-day view.
            if (i == JewelManager.instance.loginDay - 1)
            {
                todays[i].SetActive(true);
                otherdays[i].SetActive(false);

                if(JewelManager.instance.isCompleteTodayTask == true)
                {
                    checks[i].SetActive(true);
                }
                else
                {
                    checks[i].SetActive(false);
                }
            }
            else
            {
                todays[i].SetActive(false);
                otherdays[i].SetActive(true);
            }
			//第五天显示华丽的挂饰特效
			if(JewelManager.instance.loginDay >= 5){
				fifthDayEffect.SetActive(true);
			}else{
				fifthDayEffect.SetActive(false);
			}

			// Activity rewards from taskRewardInfo are used while an activity is open, otherwise
			// the local table; either must have at least todays.Length entries or indexing throws.
			if(JewelManager.instance.isOpenActivity)
			{
				rewardInfo = JewelManager.instance.taskRewardInfo;
			}
			else
			{
				rewardInfo = localRewardsInfo;
			}
			
			string itemidandCount = rewardInfo[i];
			int itemId = int.Parse(itemidandCount.Split('_')[0]);
			// The shown number is GetItemCount's result for the whole entry, parsed to int, so a
			// non-numeric result throws FormatException.
			itemCount = JewelManager.instance.GetItemCount(rewardInfo[i]);
			int count = int.Parse(itemCount);
			rewardCount[i].text = ""+count;
        }

        if(JewelManager.instance.isCompleteTodayTask)
        {
            GetRewardButton.SetActive(false);
            GotRewardButton.SetActive(true);
        }
        else
        {
            GetRewardButton.SetActive(true);
            GotRewardButton.SetActive(false);
        }
    }

    public void OnClose()
    { 
        JewelManager.instance.jewelImpl.OnCloseEverydayTaskUI();
    }

    public void OnGetReward()
    {

        if(JewelManager.instance.IsCompleteTask())
        {
            // From loginDay 5 on, the reward is a random jewel item instead of the day's table
            // entry.
            if (JewelManager.instance.loginDay > 4)
            {
                string w = JewelManager.instance.GetRandomJewelRewardItem();
                JewelManager.instance.jewelImpl.AddUserItem(w);
                // Storing today's date and the flag marks the claim for Refresh; the flag is then
                // re-read so the in-memory value matches what was saved.
                PlayerPrefs.SetInt("LastDayOfYear", (int)JewelManager.instance.jewelImpl.GetTodayDate());
                PlayerPrefs.SetInt("isCompleteTodayTask", 1);
                JewelManager.instance.isCompleteTodayTask = PlayerPrefs.GetInt("isCompleteTodayTask", 0) == 1;
                GetRewardButton.SetActive(false);
                GotRewardButton.SetActive(true);

                //show get jewelReward UI
                JewelManager.instance.rewardInfoStr = w;
                // JewelGetRewardUI reads rewardInfoStr in its OnEnable, so the string is set
                // before the panel opens.
                JewelManager.instance.jewelImpl.OpenJewelGetRewardUI();
             
              
            }
            else
            {
                // Days 1 to 4 grant rewardInfo[loginDay - 1], which Refresh chose from the
                // activity or local table, and show it in a picture tip.
                JewelManager.instance.jewelImpl.AddUserItem(rewardInfo[JewelManager.instance.loginDay - 1]);
                JewelManager.instance.jewelImpl.ShowTipWithPic(rewardInfo[JewelManager.instance.loginDay - 1]);
                PlayerPrefs.SetInt("LastDayOfYear", (int)JewelManager.instance.jewelImpl.GetTodayDate());
                PlayerPrefs.SetInt("isCompleteTodayTask", 1);
                JewelManager.instance.isCompleteTodayTask = PlayerPrefs.GetInt("isCompleteTodayTask", 0) == 1;
                GetRewardButton.SetActive(false);
                GotRewardButton.SetActive(true);
                // Only the today slot gets its check, matching what Refresh shows on the next
                // open.
                checks[JewelManager.instance.loginDay-1].SetActive(true);
            }

            JewelManager.instance.jewelImpl.SendPageLog(2, "每日挑战", "领取奖励", "成功获得奖励次数");
        }
        else
        {
            string s = "任务未完成";
            JewelManager.instance.jewelImpl.ShowMessage(s);
        }
    }
   


    /// <summary>
    /// Takes elapsed time as "H:M:S" and counts to midnight, e.g. "23:59:00" gives 86400 - 86340 =
    /// 60 seconds.
    /// </summary>
    public void testCountDown(string str)
    {
        string[] hms = str.Split(':');
        leftSeconds = 86400 - int.Parse(hms[0]) * 3600 - int.Parse(hms[1]) * 60 - int.Parse(hms[2]);
        Debug.Log("leftSeconds--------:" + leftSeconds);
        CancelInvoke("SetTodayCountDown");
        InvokeRepeating("SetTodayCountDown", 0, 1.0f);
    }

    /// <summary>
    /// Decrements first, then formats: 3661 becomes 3660 and yields "1:01:00", with minutes and
    /// seconds zero-padded but hours not; at 0 the string keeps its last value.
    /// </summary>
    public void SetTodayCountDown()
    {
        if (leftSeconds > 0)
        {
            leftSeconds--;
            int hour = leftSeconds / 3600;
            int temp = leftSeconds % 3600;
            int min = temp / 60;
            int second = temp % 60;
            string sec ;
            if (second < 10) sec = "0" + second;
            else sec = "" + second;
            string minute ;
            if (min < 10) minute = "0" + min;
            else minute = "" + min;

            todayCountDown = "" + hour + ":" + minute + ":" + sec;
        }
        Debug.Log(todayCountDown);
    }

    public void SetCountdown()
    {
		int countdown = 86400;
		
		System.DateTime now = System.DateTime.Now;
		// Seconds since local midnight; at 22:30:15 this is 81015, leaving 5385 seconds, which
		// splits into 1 h 29 min 45 s.
		int temp = now.Second+now.Minute*60+now.Hour*3600;
		
		countdown -= temp;
		
		int hour_temp = countdown/3600;
		int min_temp = countdown%3600/60;
		int sec_temp = countdown%3600%60;
		
		string sec ;
		if (sec_temp < 10)
			sec = "0" + sec_temp;
		else
			sec = "" + sec_temp;
		
		string minute ;
		if (min_temp < 10)
			minute = "0" + min_temp;
		else
			minute = "" + min_temp;
    }
}
