/*
 * Shows the post-run competition results: it computes the coin and score totals with role, pet,
 * level and VIP bonuses, pushes the coin count and a score submission to the platform SDK, and
 * then fills a ranking list when refreshList is given data. OnEnable runs setGameInfo before
 * submitGameScore, and Update rechecks the upgrade button label once per second. Closing returns
 * to the menu and immediately starts a new competition run through MainUI.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class CompetitionCountUI : MonoBehaviour
{
    /// <summary>
    /// Rank rows built by refreshList. Null means no rows exist, and OnEnable uses that to decide
    /// whether tipsLabel is shown.
    /// </summary>
    private List<GameObject> itemList = null;

    public GameObject itemPrefab;

    public UILabel tipsLabel;

    public UILabel mRankLabel;
    public UILabel mScoreLabel;

    public UILabel coinLabel;
    public UILabel disLabel;
    public UILabel scoreLabel;

    public UILabel coinAddLabel;
    public UILabel scoreAddLabel;
    
    public Transform DragPanel;
    public Transform parentTransform;

    public UILabel upgradeLabel;

    private CompetitionData mData = null;
    /// <summary>
    /// Seconds accumulated by Update. It is reset to zero once it reaches one second, so any
    /// fraction over the second is dropped.
    /// </summary>
    float updateStep = 0;

    /// <summary>
    /// Passed to onGotCompetitionData only when running on the WP8 player.
    /// </summary>
    public string testData;

    void OnEnable()
    {      
        tipsLabel.transform.gameObject.SetActive(itemList == null);
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            PlatformSDKManager.instance.aldeniaSdk.onGotCompetitionData(testData);
        }

        // setGameInfo runs first, so getCoinNum is already assigned on the SDK when
        // addCompetitionData is called.
        setGameInfo();
        submitGameScore();

        PlatformSDKManager.instance.aldeniaSdk.pushOnAction(2);
    }

    #region 提交游戏记录


    void submitGameScore()
    {
        PlatformSDKManager.instance.aldeniaSdk.addCompetitionData();
    }

    #endregion

    #region 设置游戏基本信息


    void setGameInfo()
    {
        // The role and pet coin bonuses multiply. For example, 100 coins with a 0.5 role bonus and
        // a 0.25 pet bonus gives floor(100 × 1.5 × 1.25) = 187.
        int coin = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (1f + RoleManager.self.GetCoinAdd()) * (1f + FairyManager.self.coinAdd));
        // The value stored on the SDK excludes the VIP coin bonus that is added on the next line.
        PlatformSDKManager.instance.aldeniaSdk.getCoinNum = coin;
        // The VIP bonus is computed from the raw play coin, not from the boosted value.
        coin += GetVipAddCoin();

        coinLabel.text = "" + coin;
        disLabel.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) + "M";
        float score = BearUIManager.getInstance().mInf.GetGameScore();
        float levelAdd = ExpManager.self.curLevel / 100.0f;
        float petAdd = FairyManager.self.scoreAdd;
        float vipAdd = VipManager.instance.getBuffScoreAddVal();
        float roleAdd = RoleManager.self.GetRoleScoreAdd();
        // Unlike coins, the score bonuses add together before multiplying. For example, a score of
        // 1000 at level 50 (0.5) with a 0.25 pet bonus and a 0.25 role bonus gives 1000 × 2.0 =
        // 2000.
        int finalscore = Mathf.FloorToInt(score * (1f + levelAdd + petAdd + vipAdd + roleAdd));
        scoreLabel.text = "" + finalscore;
        // Each listed bonus is computed from the base score alone. The role bonus is included in
        // the total but does not appear in this breakdown.
        scoreAddLabel.text = "VIP加成+" + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * vipAdd) 
            + "\n宠物加成+" + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * petAdd)
            + "\n等级加成+" + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * levelAdd);
      
        // This check runs again in Update and onUpgradeClick: while the current role's lives are
        // below its maximum the button offers an upgrade, otherwise it offers VIP.
        if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId])
        {
            upgradeLabel.text = "变 强";
        }
        else
        {
            upgradeLabel.text = "VIP";
        }
    }

    #endregion

    public void refreshList(CompetitionData data)
    {
        Debug.Log("competitionUI:refreshList");
        // Null data is ignored, so the previous rows and labels stay as they were.
        if (data == null) return;

        mData = data;

        clearOldItems();
        if (mData.mRankInfo != null)
        {
            mRankLabel.text = mData.mRankInfo.rank + "";
            mScoreLabel.text = (mData.mRankInfo.score == null ? "": mData.mRankInfo.score);
        }

        if (mData.otherRankInfos == null) return;

        itemList = new List<GameObject>();
        GameObject itemObj = null;
        int num = mData.otherRankInfos.Length;
        if (num == 0) return;
        // At most 100 rows are created, even if more entries arrive.
        if (num > 100) num = 100;
        // The tip is hidden only when at least one entry exists.
        tipsLabel.transform.active = false;
        for (int i = 0; i < num; i++)
        {
            itemObj = Instantiate(itemPrefab) as GameObject;
            itemObj.name = "item_" + (i + 1);
            itemObj.transform.parent = parentTransform.transform;
            // Rows are spaced 65 units apart, starting at -160. For example, the third row (i = 2)
            // sits at y = -290.
            itemObj.transform.localPosition = new Vector3(0, -160 - 65 * i, 0);
            itemObj.transform.localScale = Vector3.one;

            itemObj.GetComponent<CompetitionItem>().setData(mData.otherRankInfos[i]);

            itemList.Add(itemObj);
        }
    }

    /// <summary>
    /// Destroys every row and then nulls the list, so the next OnEnable shows tipsLabel again.
    /// </summary>
    void clearOldItems()
    {
        if(itemList == null) return;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null)
                Destroy(itemList[i]);
            itemList[i] = null;
        }
        itemList.Clear();
        itemList = null;
    }

    void onRestartClick()
    { 
        Debug.Log("onRestartClick");
        OnClose();
    }
    private void Update()
    {
        updateStep += Time.deltaTime;
        if (updateStep < 1)
            return;
        updateStep = 0;
        if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId])
        {
            upgradeLabel.text = "变 强";
        }
        else
        {
            upgradeLabel.text = "VIP";
        }
    }

    void onUpgradeClick()
    {
        Debug.Log("onUpgradeClick");
        // The button does nothing until refreshList has received data.
        if (mData == null) return;

        if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId])
        {
            UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
        }
        else
        {
            UIManager.self.ShowPanel(UIManager.self.VIPShowPanel, true);
        }
    }

    /// <summary>
    /// Hides this panel, switches the game to the menu, flags the SDK as joining the competition,
    /// and then starts play if MainUI exists.
    /// </summary>
    void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.competitionCountUI, false);

        GameManager.self.OnMenu();
        PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = true;

        //返回大界面，之后点击开始
        if(MainUI.self != null)
            MainUI.self.OnMainPlay(null);
    }

    /// <summary>
    /// Stores the URL in PlayerPrefs when it differs from the saved one, so the same URL reports as
    /// new only once.
    /// </summary>
    bool isNewImg(string url)
    {
        if (PlayerPrefs.GetString("CPATV", "") != url)
        {
            PlayerPrefs.SetString("CPATV", url);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns -1 when no version has been saved, so the first addImgVer stores 0.
    /// </summary>
    int getImgVer()
    {
        return PlayerPrefs.GetInt("CPATVI", -1);
    }
    void addImgVer()
    {
        PlayerPrefs.SetInt("CPATVI", getImgVer() + 1);
    }

    /// <summary>
    /// Turns a VIP score buff string such as "15%" into 0.15. It returns 0 in is360RankPkModel or
    /// when the string has no percent sign.
    /// </summary>
    float GetVipAddPercent()
    {
        float vipAdd = 0;
        if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            if (VipManager.instance.getBuffScoreAdd().Contains("%"))
            {
                vipAdd = (float.Parse(VipManager.instance.getBuffScoreAdd().Substring(0, VipManager.instance.getBuffScoreAdd().Length - 1)) / 100f);
            }
        }
        return vipAdd;
    }

    /// <summary>
    /// Applies the VIP coin percentage to the raw play coin and rounds down, so 200 coins with
    /// "25%" yields 50. It returns 0 under the same conditions as GetVipAddPercent.
    /// </summary>
    int GetVipAddCoin()
    {
        int vipAdd = 0;
        if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            if (VipManager.instance.getBuffCoinAdd().Contains("%"))
            {
                vipAdd = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() *
                    (float.Parse(VipManager.instance.getBuffCoinAdd().Substring(0, VipManager.instance.getBuffCoinAdd().Length - 1)) / 100f));
            }
        }
        return vipAdd;
    }
}
