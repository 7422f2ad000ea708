/*
 * Runs a daily sign-in. If DateManager shows today untaken, it raises the saved "SignCount"
 * (capped at 8) and grants each config row whose SignInDay matches. It then saves the count and
 * marks today taken. RewardBtnSwitch hides all reward objects and shows the one at index Count
 * only while today is untaken.
 */
using UnityEngine;
using System.Collections.Generic;


public class SignInManager {
	public static SignInManager instance;
	public GameObject[] SingInRewards;
	public GameObject TommowAgain;
	public GameObject TommowAgain_TP;
	private int Count;

	public static SignInManager Instance
	{
		get
		{
			if(instance==null)instance = new SignInManager();
			return instance;
		}
	}

	public void SignInBtn()
	{
		if(!DateManager.Instance.isTodayTaken())
		{
			Count = PlayerPrefs.GetInt("SignCount",0);
			Count += 1;	
			// Past day seven the count stays at 8: a stored 8 becomes 9, then 8 again, so day-8
			// rewards repeat.
			if(Count > 7)
			{
				Count = 8;
			}
			for(int i=0;i<newsigninrewardConfig.Count;i++)
			{
				if(newsigninrewardConfig[i].SignInDay == Count)
				{
					string[] iteminfo =(newsigninrewardConfig[i].reward).Split(new char[]{','});
					for (int j = 0; j < iteminfo.Length; j++) 
					{
						string info=iteminfo[j];
						WordConfig.addUserItem(info);
					}
					UIManager.self.ShowAlertTipWithPic(newsigninrewardConfig[i].reward,3);
				}
			}
			PlayerPrefs.SetInt("SignCount",Count);
			DateManager.Instance.setTodayTaken();
		}
		else
		{
			UIManager.self.showAlertTip("您今日已经领取过奖励了",3.3f);
		}
	}

	private string[] awards = new string[]
	{
		7+"_3",6+"_2000",6+"_800",1+"_1",19+"_1",6+"_500",20+"_1"
	};

//	奖励配置文件
	public newSignInRewards newsignrewards = new newSignInRewards();
	public List<newSignInRewards> newsigninrewardConfig = new List<newSignInRewards>();


	public bool isShowSignInPanel()
	{
		return !DateManager.Instance.isTodayTaken();
	}

	public int SignInCount
	{
		get
		{
			Count = PlayerPrefs.GetInt("SignCount",0);
			return Count;
		}
	}

	public void RewardBtnSwitch()
	{
		for(int i=0;i<SingInRewards.Length;i++)
		{
			SingInRewards[i].SetActive(false);
		}
		if(!DateManager.Instance.isTodayTaken())
		{
			// Count is whatever SignInBtn or SignInCount last stored, not a fresh read.
			SingInRewards[Count].SetActive(true);
		}
	}
}
