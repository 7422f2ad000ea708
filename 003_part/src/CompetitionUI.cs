/*
 * Drives the competition entry panel. It describes the entry condition, asks the platform SDK for
 * competition data with refreshList as the callback, and then shows the title, a cached award
 * image, a countdown and up to 100 rank rows. The Go button checks the entry condition, spending
 * coins or diamonds when required, before closing the panel and starting a competition run. The
 * entry condition is one underscore-separated string read from the SDK by both SetCondition and
 * isCanJoin. The countdown is kept by decrementing mData.overTime once per second through
 * InvokeRepeating.
 */
using System.Collections;
using System.Collections.Generic;
using BearUI;
using UnityEngine;



public class CompetitionUI : MonoBehaviour
{
    /// <summary>
    /// These are the number of seconds in a day and in an hour, used to split the remaining time.
    /// </summary>
    const int STATIC_DAY = 24 * 60 * 60;
    const int STATIC_HOUR = 60 * 60;
    private List<GameObject> itemList = null;

    public GameObject itemPrefab;

    public UILabel tipsLabel;

    public UILabel conditionDes;
    public UILabel mRankLabel;
    public UILabel mScoreLabel;

    public Transform DragPanel;
    public Transform parentTransform;

    public UILabel overTimeLabel;

    public UILabel titleLabel;
    public UITexture imgTexture;

    public GameObject goBtn;
    public GameObject getAwardBtn;

    private CompetitionData mData = null;

    /// <summary>
    /// These hold the most recent split of overTime into days, hours, minutes and seconds, written
    /// by refreshOverTime.
    /// </summary>
    int tempDay = 0;
    int tempHour = 0;
    int tempMin = 0;
    int tempSec = 0;

    public string testData;

    void OnEnable()
    {
        SetCondition();
        tipsLabel.transform.gameObject.SetActive(itemList == null);
        // refreshList receives the data whenever the SDK delivers it.
        PlatformSDKManager.instance.aldeniaSdk.getCompetitionData(refreshList);
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            // On the WP8 player, testData is passed to onGotCompetitionData.
            PlatformSDKManager.instance.aldeniaSdk.onGotCompetitionData(testData);
        }
        
        // A competitionParam of 1 shows only Go, 2 shows only Get Award, and any other value hides
        // both.
        goBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.competitionParam == 1);
        getAwardBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.competitionParam == 2);
        PlatformSDKManager.instance.aldeniaSdk.pushOnAction(1);
    }
    
    public void refreshList(CompetitionData data)
    {
        Debug.Log("competitionUI:refreshList");
        if (data == null) return;

        mData = data;

        clearOldItems();

        titleLabel.text = (mData.title == null ? "" : mData.title);
        if (mData.imgURL != "")
        {
            // Starts the coroutine by name, passing the URL as its argument.
            StartCoroutine("loadAwardImg", mData.imgURL);
        }

        if (mData.overTime > 0)
        {
            // Any running timer is cancelled first, so a second refresh does not stack two timers
            // that would each decrement overTime every second.
            CancelInvoke("updatePerSecond");
            // The first tick fires immediately and decrements at once. For example, 3600 seconds
            // is first shown as 0天00时59分59秒.
            InvokeRepeating("updatePerSecond", 0, 1);
        } 

        if (mData.mRankInfo != null)
        {
            // A score of 0 shows as unranked "999999+"; a null or non-numeric score shows the
            // same.
            int parsedScore;
            if (!int.TryParse(mData.mRankInfo.score, out parsedScore) || parsedScore == 0)
            {
                mRankLabel.text = "999999+";
            }
            else
            {
                mRankLabel.text = mData.mRankInfo.rank + "";
            }
            mScoreLabel.text = (mData.mRankInfo.score == null ? "" : mData.mRankInfo.score);
        }

        if (mData.otherRankInfos == null) return;

        itemList = new List<GameObject>();
        GameObject itemObj = null;
        int num = mData.otherRankInfos.Length;
        if (num == 0) return;
        // At most 100 rows are created.
        if (num > 100) num = 100;
        tipsLabel.transform.active = false;
        for (int i = 0; i < num; i++)
        {
            itemObj = Instantiate(itemPrefab) as GameObject;
            itemObj.name = "item_" + (i + 1);
            itemObj.transform.parent = parentTransform.transform;
            // Rows are spaced 65 units apart, starting at y = -160.
            itemObj.transform.localPosition = new Vector3(0, -160 - 65 * i, 0);
            itemObj.transform.localScale = Vector3.one;

            itemObj.GetComponent<CompetitionItem>().setData(mData.otherRankInfos[i]);

            itemList.Add(itemObj);
        }
    }

    /// <summary>
    /// This is an alternative image load through FileLoader, with OnGetAwardTex as the callback.
    /// </summary>
    void loadAwardImg()
    {
        Debug.Log("URL_____-------------:" + mData.imgURL);
        FileLoader.instance.loadAsyncImage(mData.imgURL, OnGetAwardTex);
    }

    void OnGetAwardTex(Texture tex)
    {
        imgTexture.mainTexture = tex;
    }

    /// <summary>
    /// Increments the stored version when the URL has changed, so LoadFromCacheOrDownload fetches
    /// the new image instead of returning a cached copy. An unchanged URL reuses the same version
    /// and can be served from the cache.
    /// </summary>
    IEnumerator loadAwardImg(string url)
    {
        Debug.Log("URL_____-------------:" + mData.imgURL);
        //是新图就记录图片版本，重新下载
        if (isNewImg(url))
        {
            addImgVer();
        }

        WWW hs = WWW.LoadFromCacheOrDownload(url, getImgVer());
        yield return hs;
        imgTexture.mainTexture = hs.texture;
    }

    void clearOldItems()
    {
        // After clearing, itemList is null, so tipsLabel shows on the next OnEnable.
        if (itemList == null) return;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null)
                Destroy(itemList[i]);
            itemList[i] = null;
        }
        itemList.Clear();
        itemList = null;
    }

    void updatePerSecond()
    {
        mData.overTime--;
        refreshOverTime();
    }
    void refreshOverTime()
    {
        // The value is split with integer division, so the CeilToInt calls leave it unchanged. For
        // example, 90061 seconds gives 1 day, remainder 3661, then 1 hour, remainder 61, then 1
        // minute and 1 second, shown as 1天01时01分01秒.
        int overTime = mData.overTime;
        if (overTime <= 0)
        {
            // When the countdown reaches zero or below, the label changes and the timer stops.
            overTimeLabel.text = "活动已结束";
            CancelInvoke("updatePerSecond");
        }
        else
        {
            tempDay = Mathf.CeilToInt(overTime / STATIC_DAY);
            overTime = Mathf.CeilToInt(overTime % STATIC_DAY);
            tempHour = Mathf.CeilToInt(overTime / STATIC_HOUR);
            overTime = Mathf.CeilToInt(overTime % STATIC_HOUR);
            tempMin = Mathf.CeilToInt(overTime / 60);
            overTime = Mathf.CeilToInt(overTime % 60);
            tempSec = overTime;
            overTimeLabel.text = tempDay + "天" + tempHour.ToString("00") + "时" + tempMin.ToString("00") + "分" + tempSec.ToString("00") + "秒";
        }
    }

    //btn handle
    void onGetAwardClick()
    {
        Debug.Log("onGetAwardClick");
        if (mData == null) return;
        // Passes "reward" as the second argument, whereas onRuleClick passes an empty string.
        PlatformSDKManager.instance.aldeniaSdk.openOldRank("", "reward", mData.id);
    }

    void onGoClick()
    {
        // The page log is sent before the mData check, so every click is logged.
        SendLogManager.instance.SendPageLog(2, "争霸赛界面", "挑战", "点击挑战的人数");
        Debug.Log("onGoClick");
        if (mData == null) return;

        // An ended competition is rejected with a tip before any currency is charged.
        if (mData.overTime <= 0)
        {
            UIManager.self.showAlertTip("活动已结束！", 3.3f);
            return;
        }

        //check is can join game
        if (!isCanJoin()) return;

        OnClose();
        PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = true;
        if (MainUI.self != null)
        {
            MainUI.self.OnMainPlay(null);
            // The flag is saved only when MainUI exists.
            PlayerUtils.Save("isEnterCompetitionOnce", 0);
        }
    }

    void onRuleClick()
    {
        Debug.Log("onRuleClick");
        if (mData == null) return;

        Debug.Log("");
        PlatformSDKManager.instance.aldeniaSdk.openOldRank("", "", mData.id);
    }

    void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.competitionUI, false);
    }

    bool isNewImg(string url)
    {
        if (PlayerPrefs.GetString("CPATV", "") != url)
        {
            PlayerPrefs.SetString("CPATV", url);
            return true;
        }
        return false;
    }
    int getImgVer()
    {
        return PlayerPrefs.GetInt("CPATVI", -1);
    }
    void addImgVer()
    {
        PlayerPrefs.SetInt("CPATVI", getImgVer() + 1);
    }
    void SetCondition()
    {
        string condition = PlatformSDKManager.instance.aldeniaSdk.competitionCondistion;
        // The format is type_value[_chargeId]. For example, "2_500_7" shows 消耗金币： 500. An empty
        // condition splits to a single empty field and reaches the default case.
        string[] datas = condition.Split('_');

        switch (datas[0])
        {
            case "2":
                conditionDes.text = "消耗金币： "+datas[1];
                break;
            case "3":
                conditionDes.text = "消耗钻石： "+datas[1];
                break;
            case "4":
                // The second field is used as an index into ROLE_NAMES.
                conditionDes.text = "需要拥有 " + WordConfig.ROLE_NAMES[int.Parse(datas[1])];
                break;
            case "8":
                conditionDes.text = "需要拥有 " + PetEggManager.GetInstance().GetPetEgg(datas[1]).name;
                break;
            default:
                conditionDes.text = "";
                break;
        }

    }

    bool isCanJoin()
    {
        Debug.Log("IsConJoin");
        // An empty condition means anyone may join.
        if (PlatformSDKManager.instance.aldeniaSdk.competitionCondistion == "")
            return true;
        string[] condition = PlatformSDKManager.instance.aldeniaSdk.competitionCondistion.Split('_');
        Debug.Log(PlatformSDKManager.instance.aldeniaSdk.competitionCondistion);
        string des = "无法参与比赛！";
        switch (condition[0])
        {
            case "2":
                // When the player has enough coins, the cost is deducted and logged and joining
                // proceeds. For example, with condition "2_500_7", 600 coins leave 100.
                if (PlayerData.Coin >= int.Parse(condition[1]))
                {
                    PlayerData.self.AddCoin(-int.Parse(condition[1]));
                    SendLogManager.instance.SendCostLog(750, int.Parse(condition[1]), CostType.Coin, 0, 750);
                    return true;
                }
                des = "参与争霸赛需要消耗金币 " + condition[1] + "，当前参与条件不足， 是否购买金币.";
                // Otherwise the shortfall dialog opens with the type, the amount and the third
                // field, so this path needs all three fields to be present.
                UIManager.self.conditionShow.Show(des, int.Parse(condition[0]), int.Parse(condition[1]), int.Parse(condition[2]));
                break;
            case "3":
                Debug.Log("3_10");
                if (PlayerData.Diamond >= int.Parse(condition[1]))
                {
                    PlayerData.self.AddDiamond(-int.Parse(condition[1]));
                    SendLogManager.instance.SendCostLog(751, int.Parse(condition[1]), CostType.Diamond, 0, 750);
                    return true;
                }
                des = "参与争霸赛需要消耗钻石 " + condition[1] + "，当前参与条件不足， 是否购买钻石.";
                UIManager.self.conditionShow.Show(des, int.Parse(condition[0]), int.Parse(condition[1]), int.Parse(condition[2]));
                break;
            case "4":
                // Role and pet conditions only check ownership and spend nothing.
                if (RoleManager.self.IsRoleUnlock(int.Parse(condition[1])))
                    return true;
                des = "参与争霸赛需要拥有 " + WordConfig.ROLE_NAMES[int.Parse(condition[1])] + "，当前参与条件不足， 是否购买" + WordConfig.ROLE_NAMES[int.Parse(condition[1])] + ".";
                UIManager.self.conditionShow.Show(des, int.Parse(condition[0]), int.Parse(condition[1]), int.Parse(condition[2]));
                break;
            case "8":
                if (PetEggManager.GetInstance().isGotPet(int.Parse(condition[1])))
                    return true;
                des = "参与争霸赛需要拥有 " + PetEggManager.GetInstance().GetPetEgg(condition[1]).name + "， 当前参与条件不足， 是否购买"
                    + PetEggManager.GetInstance().GetPetEgg(condition[1]).name + ".";
                UIManager.self.conditionShow.Show(des, int.Parse(condition[0]), int.Parse(condition[1]), int.Parse(condition[2]));
                break;
            // An unrecognised type falls through to false without showing any message.
            default:
                break;
        }
 
        return false;
    }
}
