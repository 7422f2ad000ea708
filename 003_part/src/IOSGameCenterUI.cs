/*
 * Game center hub panel that routes named buttons to lottery, rankings, code entry, achievements
 * and puzzle screens. It also records in PlayerPrefs that the current package reward has been
 * received. The rank calls get the player's ticket counts encoded by getTicketStr.
 */
using UnityEngine;
using BearSDK;

public class IOSGameCenterUI : MonoBehaviour {

    public void show()
    {
        UIManager.self.ShowPanel(gameObject, true);
    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
    
	/// <summary>
	/// Hides the loading UI that InputUI shows after a code is submitted. It marks the current
	/// packageId as received by storing MD5Code.Encode("1") under "gamePackage_" plus that id, then
	/// hands the data to WordConfig.giveUserAward.
	/// </summary>
	public void onGotPackageData(string data) {
		Debug.Log("onGotPackageData:" + data);
		UIManager.self.shotLoadingUI.hide();
		PlayerPrefs.SetString("gamePackage_" + PlatformSDKManager.instance.aldeniaSdk.packageId, MD5Code.Encode("1"));
		WordConfig.giveUserAward(data);
	}
	
	string getRoleName(string index) {
		// index must parse to a valid position in WordConfig.ROLE_NAMES.
		return WordConfig.ROLE_NAMES[int.Parse(index)];
	}

	bool isGetCurPackage() {
		// A missing key falls back to MD5Code.Encode("0"), so a package never received decodes to
		// 0 and gives false.
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("gamePackage_" + PlatformSDKManager.instance.aldeniaSdk.packageId ,MD5Code.Encode("0")))) == 1;
	}

    public GameObject[] buttons;
    
    void onButtonClick(GameObject obj)
    {
        // Buttons are told apart only by GameObject name. A name not listed here does nothing.
        switch(obj.name)
        {
		case("Button_1"):
			UIManager.self.ShowPanel(UIManager.self.LotteryUI, true);
			break;
        case("Button_2"):
            // Button_2 opens the old rank with the "cp" mode only when isJoinFIFA is set.
            // Otherwise it falls back to SDKLinkUIManager's rank view.
            if (PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA)
            {
                PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "cp", "");
            }
            else
            {
                SDKLinkUIManager.instance.showRank();
            }
            break;
        case("Button_3"):
            // getCDKeyData becomes InputUI's callback and receives the text the player submits.
            UIManager.self.inputUI.show(PlatformSDKManager.instance.aldeniaSdk.getCDKeyData);
            break;
        case("Button_4"):
            UIManager.self.ShowPanel(UIManager.self.achievementUI.gameObject, true);
            break;
        case("Button_5"):
				PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "normal", "");
            break;
        case("Button_6"):
            UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
            break;
        }
    }
    

	/// <summary>
	/// Encodes the three ticket counts as "5_a,15_b,30_c". For example, counts 2, 0 and 7 give
	/// "5_2,15_0,30_7".
	/// </summary>
	string getTicketStr() {
		string str = "";
		int t5 = ItemDropMgr.GetTicket(5);
		int t15 = ItemDropMgr.GetTicket(15);
		int t30 = ItemDropMgr.GetTicket(30);
		str = "5_" + t5 + "," + "15_" + t15 + "," + "30_" + t30;	
		return str;
	}
}
