/*
 * Shows the player's game ID from the platform SDK and asks the SDK for recharge/activity info.
 * The reply is applied by refresh. OnEnable sets defaults first: the uid or a fallback text, with
 * the go button hidden. refresh then parses the JSON reply and can replace the ID and show the go
 * button, which opens the SDK reward centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityDesUI : MonoBehaviour {
    public GameObject[] imgs;
    public UILabel desLabel;
    public UILabel gameIdLabel;


    public GameObject goBtn;

    private int curImg = -1;

    public void OnEnable()
    {
        gameObject.SetActive(true);
        gameIdLabel.gameObject.SetActive(true);
        string uid = PlatformSDKManager.instance.aldeniaSdk.uid;
        if (uid == null)
            uid = "获取失败";
        gameIdLabel.text = "游戏ID:" + uid;

        goBtn.SetActive(false);

        PlatformSDKManager.instance.aldeniaSdk.getRechangeInfo("", 0, 0);




    }


    /// <summary>
    /// Ignores replies whose status is not "1". The uid in "data" replaces the shown ID only when
    /// it is neither "0" nor empty, and "isshow" equal to "1" shows the go button. A missing key or
    /// a malformed reply throws, lands in the catch, and leaves the state set by OnEnable.
    /// </summary>
    public void refresh(string backStr)
    {
        try
        {
            Dictionary<string, object> backData = MiniJSON.Json.Deserialize(backStr) as Dictionary<string, object>;

            // Appending "" turns a null value into an empty string, so a null status is also
            // rejected here.
            if (backData["status"] + "" != "1")
                return;

            backData = backData["data"] as Dictionary<string, object>;

            Debug.Log("ActivityInfo:" + backData);

            string desStr = backData["des"] + "";

            string isShowGoBtn = backData["isshow"] + "";

            Debug.Log("desStr:" + desStr);
            if (backData["uid"] != null)
            {
                if ((backData["uid"] + "") != "0" && (backData["uid"] + "") != "")
                {
                    gameIdLabel.text = "游戏ID:" + backData["uid"];
                }
            }
            if (isShowGoBtn == "1")
            {
                goBtn.SetActive(true);
            }
            else
            {
                goBtn.SetActive(false);
            }


        }
        catch
        {
            Debug.Log("des rechangeInfo failt.");
        }




    }

    int getCardCount()
    {
        int count = 0;

        for (int i = 0; i < 4; i++)
        {

            for (int j = 0; j < 4; j++)
            {

                if (ItemDropMgr.GetCard(i, j) > 0)
                {
                    count++;
                }
            }

        }

        return count;
    }


    public void onGoClick()
    {

        PlatformSDKManager.instance.aldeniaSdk.openRewardCenter("reward");





    }

    string getTicketStr()
    {

        string oldTimeStr = "";

        int ticket5Count = ItemDropMgr.GetTicket(5);

        int ticket15Count = ItemDropMgr.GetTicket(15);

        int ticket30Count = ItemDropMgr.GetTicket(30);

        oldTimeStr = "5_" + ticket5Count + ",15_" + ticket15Count + ",30_" + ticket30Count;

        return oldTimeStr;

    }

    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
    public void OnCancel()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
}
