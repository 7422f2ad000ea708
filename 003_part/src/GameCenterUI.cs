/*
 * Shows and hides a panel of feature buttons and routes each button click, by the clicked object's
 * name, to another panel or to a call on the SDK object. show picks one of two button layouts from
 * the SDK channel id. An activity image is loaded either from a URL or from Resources, and a flag
 * stops further loads once one has finished. A received package is recorded in PlayerPrefs under a
 * key built from the package id, and its data is passed on for awarding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameCenterUI : MonoBehaviour
{
	public GameObject[] buttons;
	/// <summary>
	/// getActivityImg indexes this array with packageImgPath read as a 1-based number, so "1" picks
	/// the first entry and "5" the last; other values throw.
	/// </summary>
	private string[] rewardImgId = {"5555","5559","5560","5561","5563"};
	/// <summary>
	/// Both loaders set this only after assigning the texture, and getActivityImg returns early
	/// once it is true.
	/// </summary>
	private bool isHaveImg = false;
	public GameObject activityImg;
	public GameObject gotSp;
	public GameObject btn4BgGroup;
	public GameObject btn5BgGroup;
	public void show()
	{
		UIManager.self.ShowPanel(gameObject,true);
		int BtnNum = 0;
		// Assumes buttons is non-empty, because the last element is toggled together with the
		// matching four- or five-button background.
		if(PlatformSDKManager.instance.aldeniaSdk.chanelId != "1000000")
		{
			buttons[buttons.Length - 1].SetActive(true);
			
			btn4BgGroup.SetActive(false);
			btn5BgGroup.SetActive(true);
		}else{
			buttons[buttons.Length - 1].SetActive(false);

			btn4BgGroup.SetActive(true);
			btn5BgGroup.SetActive(false);
			
			BtnNum++;
		}

	}
	private IEnumerator loadNetImg(string path)
	{
		Debug.Log("loadNetImg:"+path);
		WWW www = new WWW(path);
		// The coroutine resumes only after the request completes, so the texture is read
		// afterwards.
		yield return www;
		Debug.Log("loadNetImgOver.");
		activityImg.renderer.material.mainTexture = www.texture;
		isHaveImg = true;
	}
	private IEnumerator loadLocalImg(string path)
	{
		// The as cast yields null when the asset is missing or is not a Texture.
		activityImg.renderer.material.mainTexture = Resources.Load("gamencenter/"+path) as Texture;
		yield return 1;
		isHaveImg = true;
	}
	private void getActivityImg()
	{
		if(isHaveImg)
			return;
		string path = "";
		if(!PlatformSDKManager.instance.aldeniaSdk.isUseLocalImg)
		{
			// A null path becomes an empty string before the request is made.
			StartCoroutine("loadNetImg",(PlatformSDKManager.instance.aldeniaSdk.packageImgPath ?? ""));
		}else{
			// A null path becomes "", which int.Parse rejects.
			StartCoroutine("loadLocalImg",rewardImgId[int.Parse(PlatformSDKManager.instance.aldeniaSdk.packageImgPath ?? "")-1]);
		}

	}
	public void OnClose() {//按下按钮
		
		UIManager.self.ShowPanel(gameObject,false);
	}
	public void onGotPackageData(string data)
	{
		Debug.Log("onGotPackageData:"+data);
		UIManager.self.shotLoadingUI.hide();
		// isGetCurPackage decodes this value and compares it with 1, so it returns true for this
		// packageId from now on; when the key is absent it falls back to an encoded "0".
		PlayerPrefs.SetString("gamePackage_"+PlatformSDKManager.instance.aldeniaSdk.packageId,MD5Code.Encode("1"));
	
		WordConfig.giveUserAward(data);
	}
	private string getRoleName(string index)
	{
		return WordConfig.ROLE_NAMES[int.Parse(index)];
	}
	private bool isGetCurPackage()
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("gamePackage_"+PlatformSDKManager.instance.aldeniaSdk.packageId,MD5Code.Encode("0")))) == 1;
	}
	private void onButtonClick(GameObject obj)
	{
		// Names that match no case do nothing.
		switch(obj.name)
		{
		case "Button_1" :
			UIManager.self.ShowPanel(UIManager.self.LotteryUI,true);
			break;
		case "Button_2" :
			if(PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA)
			{
				PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(),"cp");
			}else{
				SDKLinkUIManager.instance.showRank();
			}
			break;
		case "Button_3" :
			UIManager.self.inputUI.show(PlatformSDKManager.instance.aldeniaSdk.getCDKeyData);
			break;
		case "Button_4" :
			SendLogManager.instance.SendPageLog(2,"百宝箱","成就大礼包","记录点击成就大礼包次数");
			UIManager.self.ShowPanel(UIManager.self.achievementUI.gameObject,true);
			break;
		case "Button_5" :
			PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(),"reward");
			break;
		case "Button_6" :
			UIManager.self.ShowPanel(UIManager.self.PuzzleUI,true);
			break;
		case "Button_7" :
			PlatformSDKManager.instance.aldeniaSdk.showMailDialog();
			break;
		}
	}
	private string getTicketStr()
	{
		string ticketStr = "";
		int t1 = ItemDropMgr.GetTicket(5);
		int t2 = ItemDropMgr.GetTicket(15);
		int t3 = ItemDropMgr.GetTicket(30); 
		// For example, counts of 2, 0 and 7 give "5_2,15_0,30_7".
		ticketStr = "5_"+t1+",15_"+t2+",30_"+t3;
		return ticketStr;
	}
}
