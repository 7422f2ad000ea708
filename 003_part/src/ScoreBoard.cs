/*
 * Shows the end-of-run results panel. Each time it is enabled it credits coins, records rank and
 * achievement data, and starts ScoreAnim. ScoreAnim counts the score label up to its boosted
 * total, fills in coins and distance, and reports the run through PlatformSDKManager. It may also
 * offer a share panel. It marks ScoreCountPanel.self.scoreBoardShowOver false while working and
 * true when finished or disabled. The three Get*Add helpers supply the VIP and role bonuses used
 * in every total.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreBoard : MonoBehaviour
{
    public UILabel coin;
    public UILabel distance;
    public UILabel score;
    public UILabel scoreAddLabel;
    public UILabel coinAddLabel;
    public UILabel level;

    public UISprite exp;

    /// <summary>
    /// Coin label colour captured in Awake and restored on each enable.
    /// </summary>
    private Color sourceColor;
    /// <summary>
    /// Singleton handle, assigned in Awake.
    /// </summary>
    public static ScoreBoard self;

    /// <summary>
    /// Running value of the score count-up; it starts at the raw game score and climbs toward the
    /// boosted total.
    /// </summary>
    public float curScore;

    /// <summary>
    /// Stored in PlayerPrefs as 1 or 0. It stays false until the first qualifying run sets it, so
    /// no share prompt is offered on that first run.
    /// </summary>
    public bool NotFirstSubmitScore
    {
        get
        {
            return PlayerPrefs.GetInt("notFirstSubmitScore", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("notFirstSubmitScore", (value) ? 1 : 0);
        }
    }

    /// <summary>
    /// This is only read here and compared against 2. Nothing in this class increments it.
    /// </summary>
    public int ShowWeiXinShare
    {
        get
        {
            return PlayerPrefs.GetInt("showWeiXinShare", 0);
        }
        set
        {
            PlayerPrefs.SetInt("showWeiXinShare", value);
        }
    }


    /// <summary>
    /// A value of 0 is required before any share prompt is considered.
    /// </summary>
    public int TodayHaveShareWeixin
    {
        get
        {
            return PlayerPrefs.GetInt("todayHaveShareWeixin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("todayHaveShareWeixin", value);
        }
    }


    void Awake()
    {
        self = this;
        sourceColor = coin.color;
    }

    void OnDisable()
    {
        // Unity stops coroutines when the object is disabled, so ScoreAnim may never reach its
        // final line. Setting the flag here keeps ScoreCountPanel from waiting forever.
        ScoreCountPanel.self.scoreBoardShowOver = true;
    }

    void OnEnable()
    {
        PlayerData.self.SetBuyItemsNum();
        PlayerData.self.SetGameDistances(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()));

        ScoreCountPanel.self.scoreBoardShowOver = false;


        // Credits coins from the raw pickup count times the role and fairy multipliers. The VIP
        // coin bonus shown by ScoreAnim is not part of this amount.
        PlayerData.self.AddCoin(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (1 + RoleManager.self.GetCoinAdd())*(1+FairyManager.self.coinAdd)));

        // Rank data is posted only for Normal entries outside the 360 rank PK mode. The score uses
        // the same formula as ScoreAnim's totalScore, evaluated before ScoreAnim adds experience.
        if (ChallengeManger.self.enterSignType == EnterLevelType.Normal&&!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            RankManager.self.AddRankData(RoleManager.self.roleId.ToString(), PetManager.self.PetId.ToString(),
            Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1.0f + ExpManager.self.curLevel / 100.0f) *(1f +FairyManager.self.scoreAdd) + GetVipAddScore()+GetRoleAddScore(RoleManager.self.roleId)));
        if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            AchievementManager.self.onGameOver();
        // Started by name, so it could also be stopped with StopCoroutine("ScoreAnim").
        StartCoroutine("ScoreAnim");

        score.GetComponent<TweenScale>().ResetToBeginning();
        score.GetComponent<TweenScale>().enabled = true;

        coin.GetComponent<TweenScale>().ResetToBeginning();
        coin.GetComponent<TweenScale>().enabled = true;
        // Undoes any colour change left from a previous showing.
        coin.color = sourceColor;

        distance.GetComponent<TweenScale>().ResetToBeginning();
        distance.GetComponent<TweenScale>().enabled = true;

        // The X scale is the level-progress fraction for the current role, so it stretches the bar
        // from empty (0) to full (1).
        exp.transform.localScale = new Vector3(ExpManager.self.GetCurLevelPercent(RoleManager.self.roleId), 1, 0);
        level.text = ExpManager.self.curLevel.ToString();
    }


    IEnumerator ScoreAnim()
    {
        // Labels are blanked first so the values can appear one after another during the waits
        // below.
        score.text = "";
        coin.text = "";
        distance.text = "";
        scoreAddLabel.text = "";
        coinAddLabel.text = "";

        ExpManager.self.AddExp(BearUIManager.getInstance().mInf.GetGameDistance());

        // curLevel / 100.0f is float division. For example, score 1000 at level 5 with scoreAdd
        // 0.2 gives 1000 × 1.05 × 1.2 = 1260. A "10%" VIP buff adds 100, and role 9 adds another
        // 100, for 1460.
        float totalScore = BearUIManager.getInstance().mInf.GetGameScore() * (1.0f+ExpManager.self.curLevel/100.0f) *(1f+FairyManager.self.scoreAdd);
        totalScore = totalScore + GetVipAddScore()+GetRoleAddScore(RoleManager.self.roleId);
        curScore = BearUIManager.getInstance().mInf.GetGameScore();
        // Continuing the example, the step is (1460 − 1000) × 0.05 = 23. That makes about 20
        // increments of at least 0.01 s each.
        float addSpeed = (totalScore - curScore) * 0.05f;//0.05==1/20
        Debug.Log("totalScore:" + totalScore);
        yield return new WaitForSeconds(0.1f);
        score.text = Mathf.FloorToInt (totalScore) + "";
        yield return new WaitForSeconds(.3f);

        int totalCoin = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() *(1+RoleManager.self.GetCoinAdd())*(1f+FairyManager.self.coinAdd));
        totalCoin += GetVipAddCoin();
        coin.text  = totalCoin.ToString();

        yield return new WaitForSeconds(.3f);
        distance.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) + "M";
        yield return new WaitForSeconds(.3f);




        // Stops one step short of the total so the count never overshoots. The exact floored total
        // is then written once the loop ends.
        while (curScore < totalScore - addSpeed)
        {
            yield return new WaitForSeconds(.01f);
            curScore += addSpeed;
            score.text = Mathf.FloorToInt(curScore).ToString();
        }
        score.text = Mathf.FloorToInt(totalScore).ToString();
        // Level and experience bar are refreshed after the count-up, so they show the state after
        // AddExp above.
        level.text = ExpManager.self.curLevel.ToString();
        exp.transform.localScale = new Vector3(ExpManager.self.GetCurLevelPercent(RoleManager.self.roleId), 1, 0);

        // The bonus shown is the floored boosted score minus the floored raw score, plus the VIP
        // and role bonuses. In the example that is 460.
        scoreAddLabel.text = "加成+" + (Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1.0f + ExpManager.self.curLevel / 100.0f) *(1f+FairyManager.self.scoreAdd) - Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()) + GetVipAddScore())+GetRoleAddScore(RoleManager.self.roleId));
        coinAddLabel.text = "加成+" + (Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (1+RoleManager.self.GetCoinAdd())*(1f+FairyManager.self.coinAdd) - (int)Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin())+GetVipAddCoin()));

        // petIdsAndLevels stays empty without a pet egg, while petIdsAndLevels1 defaults to zero
        // fields. Both store the level as level + 1.
        string petIdsAndLevels = "";
        string petIdsAndLevels1 = "0_0_";
        if (FairyManager.self.curGamePetEgg != null)
        {
            petIdsAndLevels = FairyManager.self.curGamePetEgg.name + "_" + (FairyManager.self.curGamePetEgg.level + 1) + "_";
            petIdsAndLevels1 = FairyManager.self.curGamePetEgg.petId + "_" + (FairyManager.self.curGamePetEgg.level + 1) + "_";
        }


        string beforeGameDistances = "";
        // Joins the stored distances with commas, so [120, 340] becomes "120,340".
        for (int i = 0; i < PlayerData.self.gameDistances.Count; i++)
        {
            if (i == 0)
                beforeGameDistances += PlayerData.self.gameDistances[i].ToString();
            else
                beforeGameDistances = beforeGameDistances + "," + PlayerData.self.gameDistances[i].ToString();
        }

        string id = "";
        var nowtime = DateTime.Now - DateTime.Parse("2014-01-01");
        // Whole seconds elapsed since a fixed reference date, minus
        // PlayerData.self.gameStartTimeSpan.
        var gameTime = (int)nowtime.TotalSeconds - PlayerData.self.gameStartTimeSpan;
        // In rank PK mode the record gains a uid-based id, and the channel SDK's score string gets
        // "_distance_gameTime" appended.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            id = "天梯赛_" + PlayerData.self.uid + "_";

            PlatformSDKManager.instance.channelSDK.scoreAppend = "_" + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) + "_" + gameTime;
            Debug.Log("PlatformSDKManager.instance.channelSDK.scoreAppend" + PlatformSDKManager.instance.channelSDK.scoreAppend);
        }
        // Underscore-joined run record in this order: duration, optional id, role and its lives,
        // start and current level, pet, raw coins, role coin bonus, fairy coin bonus, VIP coins,
        // and the first reward label's text. It then lists the Killer obstacle count, the before,
        // used and bought counts for four items, and the distance list.
        string fainlLevelInfo = gameTime + "_" + id + RoleManager.self.roleId + "_" + RoleManager.self.CurLifes[RoleManager.self.roleId] + "_" + ExpManager.self.startGameLevel + "_" + ExpManager.self.GetCurLevel(RoleManager.self.roleId) + "_" + petIdsAndLevels + Mathf.FloorToInt((int)(BearUIManager.getInstance().mInf.GetPlayCoin())) + "_" + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * RoleManager.self.GetCoinAdd()) + "_" +
            Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (1 + RoleManager.self.GetCoinAdd()) * (1f + FairyManager.self.coinAdd) - Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (1 + RoleManager.self.GetCoinAdd()))) + "_" + GetVipAddCoin() + "_" + ScoreCountPanel.self.rewardLabels[0].text + "_" + PlayerData.self.GetAttackObstacle(ItemType.Killer) +
            "_" + PlayerData.self.beforeStartFlyerNum + "_" + PlayerData.self.beforeMangnetNum + "_" + PlayerData.self.beforeHelmetNum + "_" + PlayerData.self.beforeDoubleCoinNum + "_" + PlayerData.self.useStartFlyerNum + "_" +
            PlayerData.self.useMangnetNum + "_" + PlayerData.self.useHelmetNum + "_" + PlayerData.self.useDoubleCoinNum + "_" + PlayerData.self.buyStartFlyerNum + "_" + PlayerData.self.buyMangnetNum + "_" + PlayerData.self.buyHelmetNum + "_" +
            PlayerData.self.buyDoubleCoinNum + "_" + beforeGameDistances;




        Debug.Log ("heroId: " + fainlLevelInfo);


        string pageId = "" + SendLogManager.instance.GetCurGameType();
        // Built from role, lives, pet, fixed zero fields and the game type, and is only logged
        // here.
        string strUrl = RoleManager.self.roleId + "_" + RoleManager.self.CurLifes[RoleManager.self.roleId] + "_" + petIdsAndLevels1 + "0_0_0_0_" + pageId;
        Debug.Log(strUrl);
        // Same bonus amount as the score bonus label, passed to onGameOver as experience.
        int addExp = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1.0f + ExpManager.self.curLevel / 100.0f) *(1f+FairyManager.self.scoreAdd) - Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()) + GetVipAddScore()) + GetRoleAddScore(RoleManager.self.roleId);
        PlatformSDKManager.instance.onGameOver(Mathf.FloorToInt(totalScore), Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()), PlayerData.self.susuivalCount, fainlLevelInfo, addExp, totalCoin);
        // The share prompt is considered only for Normal entries outside FIFA and rank PK modes,
        // and only when no share has been recorded today.
        if (ChallengeManger.self.enterSignType == EnterLevelType.Normal&&!PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA && !PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            if (TodayHaveShareWeixin == 0)
            {
                Debug.Log("NotFirstSubmitScore:" + NotFirstSubmitScore);
                Debug.Log("Mathf.FloorToInt(curScore):" + Mathf.FloorToInt(curScore));
                Debug.Log("RankManager.self.isHighScore(Mathf.FloorToInt(curScore)):" + RankManager.self.isHighScore(Mathf.FloorToInt(curScore)));
                Debug.Log("PlatformSDKManager.instance.aldeniaSdk.isShowShare:" + PlatformSDKManager.instance.aldeniaSdk.isShowShare);
                Debug.Log("ShowWeiXinShare:" + ShowWeiXinShare);
                if (!NotFirstSubmitScore)
                {
                    NotFirstSubmitScore = true;
                }
                else
                {
                    // Shown only for a new high score when the SDK allows sharing and
                    // ShowWeiXinShare is below 2.
                    if (RankManager.self.isHighScore(Mathf.FloorToInt(totalScore)) && PlatformSDKManager.instance.aldeniaSdk.isShowShare)
                    {
                        if (ShowWeiXinShare < 2)
                        {
                            Debug.Log("showWeiXinShare");
                            UIManager.self.ShowPanel(UIManager.self.weiXinSHare, true);
                        }
                    }
                }
            }
        }
        // Signals ScoreCountPanel that the results sequence has finished.
        ScoreCountPanel.self.scoreBoardShowOver = true;
    }

    /// <summary>
    /// Applies only when the VIP buff string ends in "%" and the game is outside rank PK mode. The
    /// last character is dropped before parsing, so "10%" gives 10% of the raw score, floored. Any
    /// other form gives 0.
    /// </summary>
    private int GetVipAddScore()
    {
        int teseAdd = 0;
        if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            if (VipManager.instance.getBuffScoreAdd().Contains("%"))
            {
                teseAdd = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * 
                                           (float.Parse(VipManager.instance.getBuffScoreAdd().Substring(0, VipManager.instance.getBuffScoreAdd().Length - 1)) / 100f));
            }
        }
        return teseAdd;
    }
    /// <summary>
    /// Only role 9 earns a bonus, equal to 10% of the raw game score, floored.
    /// </summary>
    private int GetRoleAddScore(int roleId)
    {
        int teseAdd = 0;
        if (roleId == 9)
        {
            teseAdd = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (0.1f));
        }
        return teseAdd;
    }
    /// <summary>
    /// Mirrors GetVipAddScore for coins: a "15%" buff on 200 raw coins adds 30.
    /// </summary>
    private int GetVipAddCoin()
    {

        int teseAdd = 0;
        if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            if (VipManager.instance.getBuffCoinAdd().Contains("%"))
            {
                teseAdd = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (float.Parse(VipManager.instance.getBuffCoinAdd().Substring(0, VipManager.instance.getBuffCoinAdd().Length - 1)) / 100f));

            }
        }
        return teseAdd;
    }

}
