/*
 * Forwards login, login state, score upload and rank display to a Java API class that initSDK
 * binds, after initSDK passes the current activity to its init method. Every call after initSDK
 * uses the qiHooSDK field, so initSDK must first have run on a device. In the Windows editor
 * initSDK returns early and the field stays null. Score submission and rank display choose between
 * the Java leaderboard and the game's own challenge and rank panels, depending on the
 * is360RankPkModel flag held by the platform manager.
 */
using BearSocial.Share;
using System;
using UnityEngine;
using TreeTools;
using BearSocial;
using LitJson;

public class QihooSDK : BaseSDK
{
    public override void initSDK()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        
        qiHooSDK = new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");
        using (AndroidJavaClass jcMe = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joEm = jcMe.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                qiHooSDK.CallStatic("init", joEm);
                Debug.Log("QihooSDKInited");
            }
        }
    }

    public override void sendPayLog(int chargeId)
    {
    }

    /// <summary>
    /// Returns the first propNames entry whose text before the first underscore equals itemId
    /// written in decimal. For example, 603 matches the entry that starts with 603_. An id with no
    /// entry gives an empty string.
    /// </summary>
    private string getDesById(int itemId)
    {
        foreach (var propName in propNames)
        {
            string propString = propName.Split('_')[0];

            if (propString == ("" + itemId))
            {
                return propName;
            }
        }

        return "";
    }

    public override void sendCoinCostLog(int itemId)
    {
    }


    private AndroidJavaClass qiHooSDK = null;

    public override void login()
    {
        Debug.Log("login");
        qiHooSDK.CallStatic("Login");
    }

    public override bool isLogin()
    {
        return qiHooSDK.CallStatic<bool>("isLogin");
    }

    /// <summary>
    /// payPrices and payNames both hold 19 entries, so one index can address either array.
    /// </summary>
    int[] payPrices = new int[] { 2, 5, 6, 10, 30, 2, 12, 5, 3, 5, 8, 2, 3, 5, 30, 12, 12, 15, 30 };
    string[] payNames = new string[] { "购买20钻石", "专属礼包", "购买70钻石", "购买140钻石", "购买600钻石", "死亡复活", "一键满级", "道具大礼包", "升级人物到3级", "升级人物到4级", 
        "升级人物5级", "购买5000金币", "购买熊二", "购买功夫熊大", "解锁所有角色", "购买蜂蜜", "购买苹果", "购买50000金币", "购买Vip" };
    /// <summary>
    /// Each entry is an underscore-separated record whose first field is a numeric item id.
    /// getDesById compares only that field.
    /// </summary>
    string[] propNames = new string[] { "501_死亡复活_2_10", "502_购买道具大礼包_2_50", "503_升级人物到4级_2_50", "504_升级人物到5级_2_80","601_西瓜购买熊二_3_50", "602_购买圣诞熊_2_50", "603_桃子购买美熊王_3_80", "604_购买美熊王_2_50", "605_购买功夫熊大_1_50000", "606_购买李小熊_2_80", "607_购买宇航熊_2_140", "608_购买海盗熊_2_140", 
        "701_购买5个苹果_2_20", "702_购买40个苹果_2_80","703_购买5个蜂蜜_2_20", "704_购买40个蜂蜜_2_80","801_购买安全帽_2_5", "802_购买吸铁石_2_10", "803_购买开场飞行_1_2000","804_购买单局双倍金币_2_30","805_大转盘_1_1000"};


    public override void submitScore(int score)
    {
        Debug.Log("submitScore");
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
            // scoreAppend is joined as text, so a score of 120 is sent as the string 120 followed
            // by that suffix, not as a number.
            string submitScore = score + scoreAppend; 
            Debug.Log("qiHooScore：" + submitScore);
            qiHooSDK.CallStatic("uploadScore", submitScore);
        } else {
            Debug.Log("submitScore" + (ChallengeManger.self.enterSignType != SignType.NotJoin));
            // Outside PK mode, a score made while entered in a challenge goes to
            // submitChallengeScore. Any other score goes to the aldeniaSdk leaderboard.
            if (ChallengeManger.self.enterSignType != SignType.NotJoin)
            {
                submitChallengeScore(score);
            }
            else
                PlatformSDKManager.instance.aldeniaSdk.submitScore(score);
        }
    }
    public override void showRankUI()
    {
        Debug.Log("showRankPage");
        
        // The Java rank page opens while the Rank360UI panel is active or while PK mode is on.
        // Otherwise the in-game RankPanelUI is shown and getRealRank is called with 0.
        if ((UIManager.self.Rank360UI != null && UIManager.self.Rank360UI.activeSelf) || PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
            qiHooSDK.CallStatic("showRankPage");
        } else {
            UIManager.self.ShowPanel(UIManager.self.RankPanelUI, true);
            PlatformSDKManager.instance.getRealRank(0);
        }
    }
    public string Rank360HeroId = "";
}
