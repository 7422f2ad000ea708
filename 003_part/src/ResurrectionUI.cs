/*
 * Death screen offering a paid or one-time free revive, an upgrade shortcut and a preview of the
 * next award. OnEnable rebuilds it on each open: switchPanelLook binds the shared score, button
 * and tip aliases, the free-revive flag is read from PlayerPrefs, and the price, the award and the
 * button-pulse coroutine are set up. Update rewrites the score line and life hints every frame
 * according to the challenge mode. OnSave revives or starts payment, OnClose routes to the next
 * result panel, and onGotBeatOver caches the beat figures in PlayerPrefs that getBeatInfo reads
 * back.
 */
using UnityEngine;
using System.Collections;

public class ResurrectionUI : MonoBehaviour
{
    public static ResurrectionUI self;
    /// <summary>
    /// When true, the next ShowGuideButton run pulses the revive button instead of the upgrade
    /// button and resets this to false.
    /// </summary>
    public bool isFromFirstUpgrade = false;
    /// <summary>
    /// Number of one-second grow/shrink cycles ShowGuideButton plays; 5 gives about five seconds of
    /// pulsing.
    /// </summary>
    public int flashNum = 5;
    private bool isFirstBuyResurrection;//是否第一次购买过死亡复活项目
    /// <summary>
    /// Loaded from PlayerPrefs in OnEnable; OnSave clears the stored key after a free revive is
    /// used.
    /// </summary>
    private bool isFirstTimeFreeResurrection;//第一次1块钱复活机会

    public UISprite resurrectiontimer;

    public GameObject Objs_FirstTime;//第一次时的物体集合
    public GameObject Objs_Normal;//平时物体集合

    public GameObject saveBtn_FirstTimeFree;//第一次免费复活，显示复活按钮
    public GameObject upBtn_FirstTime;//第一次时的升级按钮
    public GameObject saveBtn_FirstTime;//第一次时的复活按钮
    public GameObject upBtn_Normal;//平时的升级按钮
    public GameObject saveBtn_Normal;//平时的复活按钮
    public GameObject upTip_FirstTime;//第一次时的升级提示
    public GameObject upTip_Normal;//平时的升级提示
    public UILabel score_FirstTime;//第一次得分
    public UILabel score_Normal;//平时得分
    public GameObject scoreTxt_FirstTime;
    public GameObject scoreTxt_Normal;
    public UILabel levelTipLabel_FirstTime;//第一次升级提示文本
    public UILabel levelTipLabel_Noraml;//平时升级提示文本
    public GameObject levelTipGroup_FirstTime;//第一次升级提示容器
    public GameObject levelTipGroup_Normal;//平时升级提示容器
    public UILabel diamondNum;
    public UILabel detail;
    public UISprite retryBtn;

    /// <summary>
    /// The private fields below are aliases that switchPanelLook binds to the Normal widgets.
    /// Update, OnEnable and ShowGuideButton read them, so they have to be bound before those run.
    /// </summary>
    private UILabel score;//全局变量得分
    private GameObject scoreTxt;//全局变量“得分”
    private UILabel levelTipLabel;//全局变量升级提示文本
    private GameObject levelTipGroup;//全局变量升级提示容器
    private GameObject upTip;//全局变量升级提示
    public GameObject mask;
    private GameObject upBtn;//全局变量升级按钮
    private GameObject saveBtn;//全局变量复活按钮

    public GameObject award1;
    public UISprite award2;
    public UILabel awardNameLabel;
    public UILabel awardDisLabel;
    public GameObject awardLabelGroup;

    public UILabel beatLabel;

    public UILabel resurrectPrice;
    public UILabel buyPriceTip;

    private bool isShowTianshiGift;
    private bool isGetTianshiGift;
    public UILabel confirmLabel;
    public GameObject label1;
    public GameObject label2;
    public GameObject diamondSprite;
    public GameObject continueLabel;

    public GameObject gift;
    /// <summary>
    /// Debounce for OnSave. It is cleared on the first tap and restored on enable, on disable or
    /// after a free revive, so repeated taps do not start a second revive.
    /// </summary>
    public bool isCanClickBtn = true;


    void Awake()
    {
        self = this;
    }
    /// <summary>
    /// Static, so the best rank reached survives across openings of this panel. 0 means none is
    /// recorded yet, and OnClose then falls back to the player's own challenge rank.
    /// </summary>
    public static int compareRank = 0;
    /// <summary>
    /// Coroutine started by name in OnEnable and stopped by StopAllCoroutines in OnUpgrade. With
    /// fewer than 3 current lives it pulses the upgrade button; otherwise, or after a first
    /// upgrade, it pulses the revive button. Each cycle scales to 1.1 over 0.5 s and back over 0.5
    /// s, so flashNum 5 lasts about 5 s.
    /// </summary>
    IEnumerator ShowGuideButton()
    {
        // Restores normal size so that a run stopped mid-tween does not leave a button enlarged.
        upBtn.transform.localScale = Vector3.one;
        saveBtn.transform.localScale = Vector3.one;
        if (RoleManager.self.CurLifes[RoleManager.self.roleId] < 3 && !isFromFirstUpgrade)
        {
            for (int i = 0; i < flashNum; i++)
            {
                TweenScale.Begin(upBtn, .5f, Vector3.one * 1.1f);
                yield return new WaitForSeconds(.5f);
                TweenScale.Begin(upBtn, .5f, Vector3.one * 1f);
                yield return new WaitForSeconds(.5f);
            }
        }
        else
        {
            // Consumed here, so only one pulse run favours the revive button after an upgrade.
            if (isFromFirstUpgrade) isFromFirstUpgrade = false;
            for (int i = 0; i < flashNum; i++)
            {
                TweenScale.Begin(saveBtn, .5f, Vector3.one * 1.1f);
                yield return new WaitForSeconds(.5f);
                TweenScale.Begin(saveBtn, .5f, Vector3.one * 1f);
                yield return new WaitForSeconds(.5f);
            }
        }
        yield return 1;
    }

    /// <summary>
    /// Runs every frame while the panel is active, so the texts follow any change to score or lives
    /// while it is open.
    /// </summary>
    void Update()
    {
        // Full coin/diamond rank challenge shows the gap to the next target. Example: target score
        // "1200" and game score 1000.7 (floored to 1000) give a 200-point gap; a gap of 0 or less
        // falls to the last branch. nextTarget.score is a string that is parsed on every frame.
        if (ChallengeManger.self.enterSignType == SignType.Full_Coin || ChallengeManger.self.enterSignType == SignType.Full_Diamond)
        {
            scoreTxt.SetActive(false);
            score.transform.localPosition = new Vector3(0, -164, -50);
            score.GetComponent<UILabel>().fontSize = 36;
            if (GameRunUI.self.nextTarget != null && int.Parse(GameRunUI.self.nextTarget.score) - Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()) > 0)
            {
                score.text = "距离下一名玩家还有 " + (int.Parse(GameRunUI.self.nextTarget.score) - Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore())) + "分";
            }
            else if (GameRunUI.self.nextTarget == null)
            {
                score.text = "当前得分： " + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());
            }
            else
                score.text = "击败所有全民大PK玩家，得分： " + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());
        }
        else if (ChallengeManger.self.IsSinglePK())
        {
            // Single PK replaces the score with a warning that leaving may lose the match and its
            // reward.
            scoreTxt.SetActive(false);
            score.text = "退出可能会导致比赛失败，无法获得奖励。";
            score.transform.localPosition = new Vector3(0, -164, -50);
            score.GetComponent<UILabel>().fontSize = 36;
        }
        else
        {
            // Default mode: the label moves right to x=153, beside the visible score caption, with
            // font size 50.
            scoreTxt.SetActive(true);
            score.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()) + "";
            score.transform.localPosition = new Vector3(153, -164, -50);
            score.GetComponent<UILabel>().fontSize = 50;
        }



        int roleId = RoleManager.self.roleId;
        // Upgrade tip for role 0 on its last life during the first three deaths. This branch never
        // turns the mask on; it only hides it when the condition fails.
        if (roleId == 0 && RoleManager.self.CurLifes[roleId] == 1 && PlayerData.self.deadNum <= 3)
        {
            upTip.SetActive(true);
        }
        else
        {
            upTip.SetActive(false);
            mask.SetActive(false);
        }

        // Shows the number of missing lives; for example, MaxLifes 5 and CurLifes 2 display "3".
        if (RoleManager.self.MaxLifes[RoleManager.self.roleId] > RoleManager.self.CurLifes[RoleManager.self.roleId])
        {
            levelTipGroup.SetActive(true);
            levelTipLabel.text = "" + (RoleManager.self.MaxLifes[RoleManager.self.roleId] - RoleManager.self.CurLifes[RoleManager.self.roleId]);
        }
        else
        {
            levelTipGroup.SetActive(false);

        }
        // Checked after the branch above, so on that channel the group stays hidden whatever the
        // life counts are.
        if (PlatformSDKManager.instance.aldeniaSdk.IsXiaomi()) levelTipGroup.SetActive(false);
    }


    /// <summary>
    /// Order matters here. The first switchPanelLook call binds the aliases with the previous flags
    /// so that upTip and the buttons are usable below. The second call, at the end, applies the
    /// flag just read from PlayerPrefs.
    /// </summary>
    public void OnEnable()
    {
        resurrectiontimer.fillAmount = 1;
        switchPanelLook(isFirstTimeFreeResurrection, isFirstBuyResurrection);

        // The stored free-revive flag is read only while isShowFirstResurrection is 1 (its
        // default) and the role has more than one current life. Otherwise the value from the last
        // opening is kept.
        if (PlayerPrefs.GetInt("isShowFirstResurrection", 1) == 1 && RoleManager.self.CurLifes[RoleManager.self.roleId] > 1)
            isFirstTimeFreeResurrection = PlayerPrefs.GetInt("isFirstTimeFreeResurrection", 1) == 1;

        isCanClickBtn = true;

        // The small-amount gift panel (argument 5) may open on top of this one.
        if (PlatformSDKManager.instance.aldeniaSdk.IsShowSmallAmountGift(5))
        {
            UIManager.self.ShowPanel(UIManager.self.LimitGiftUI, true);
        }

        // Both flags default to false when their keys are missing.
        isShowTianshiGift = PlayerUtils.GetInt("isSecondShowPanel", 0) == 1;
        isGetTianshiGift = PlayerUtils.GetInt("isGetTianshiGiff", 0) == 1;

        label1.SetActive(true);
        label2.SetActive(true);
        continueLabel.SetActive(false);
        gift.SetActive(false);
        diamondSprite.SetActive(true);

        // Started by string name, so StopAllCoroutines in OnUpgrade can end it.
        StartCoroutine("ShowGuideButton");


        // The revive price comes from the 死亡复活 buy item. When the SDK asks for a small-purchase
        // tip, the charge item's confirm text is shown for the case where diamonds run short.
        BuyItem buyItem = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.死亡复活);
        resurrectPrice.text = "" + buyItem.getPrice1();
        if (PlatformSDKManager.instance.aldeniaSdk.isNeedSmallBuyTip())
        {
            ChargeItem ci = PaymentManagerDemo.instance.getChargeItem(buyItem.chargeId);
            buyPriceTip.text = "若钻石不足，" + ci.confirmDes;
            buyPriceTip.gameObject.SetActive(true);
        }
        else
        {
            buyPriceTip.gameObject.SetActive(false);
        }

        int roleId = RoleManager.self.roleId;
        // Same upgrade-tip rule as in Update but without the deadNum limit. Here the mask is shown
        // with the tip, and Update hides it once the tip condition fails.
        if (roleId == 0 && RoleManager.self.CurLifes[roleId] == 1)
        {
            upTip.SetActive(true);
            mask.SetActive(true);
        }
        else
        {
            upTip.SetActive(false);
            mask.SetActive(false);
        }

        // distance is the floored run distance, used below to show how far away the next award is.
        RankManager.self.saveDistance();
        int distance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
        bool isGotPet = PetEggManager.GetInstance().isGotPet(4);
        string awardName = "";
        // Award preview. With pet 4 owned or in 360 rank PK mode, PlayerData picks the award and
        // sets resuAwardType; otherwise the first pet is previewed at firstPackageDis.
        if (isGotPet || PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            award1.SetActive(false);
            // The meaning of the index depends on the type: 1–3 for props and 1–2 for pet food.
            // Other values leave the sprite name empty.
            int award = PlayerData.self.getResurrectionAward(true);
            ResurrectionAwardType awardType = PlayerData.self.resuAwardType;
            string awardSpName = "";
            switch (awardType)
            {
                case ResurrectionAwardType.Props:
                    if (award == 1)
                    {
                        awardSpName = "201406191633";//小箭头
                        awardName = "开场飞行";
                    }
                    else if (award == 2)
                    {
                        awardSpName = "201406191634";//吸铁石
                        awardName = "吸铁石";
                    }
                    else if (award == 3)
                    {
                        awardSpName = "201406191640";//护身符
                        awardName = "安全帽";
                    }
                    break;
                case ResurrectionAwardType.Coin:
                    awardSpName = "201406191623";//金币
                    awardName = "金币";
                    break;
                case ResurrectionAwardType.Box:
                    awardSpName = "201406232128";//宝箱
                    awardName = "宝箱";
                    break;
                case ResurrectionAwardType.PetFood:
                    if (award == 1)
                    {
                        awardSpName = "fengmiguan";
                        awardName = "蜂蜜";
                    }
                    else if (award == 2)
                    {
                        awardSpName = "pingguo";
                        awardName = "苹果";
                    }
                    break;
                // Cup has no name; it switches the panel to the beat-percentage text below.
                case ResurrectionAwardType.Cup:
                    awardSpName = "201406232100";//奖杯
                    break;
            }
            Debug.Log("award:" + award + ", awardType:" + awardType + ", awardSpName:" + awardSpName + ", awardGoodName:" + awardName);
            award2.spriteName = awardSpName;
            award2.gameObject.SetActive(true);

            if (awardType == ResurrectionAwardType.Cup)
            {
                beatLabel.gameObject.SetActive(true);
                awardLabelGroup.SetActive(false);
                Debug.Log("getBeatRatStart.");

                // Adjusted score = raw × (1 + level/100) × (1 + scoreAdd). Example: raw 10000,
                // level 20 and scoreAdd 0.1 give 10000 × 1.2 × 1.1 = 13200. Below the high score
                // the percentage is estimated locally by getBeatInfo; at a high score the SDK is
                // asked instead and this method leaves beatLabel unchanged.
                if (!RankManager.self.isHighScore(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd))))
                {
                    Debug.Log("getBeatRatStart.__NotHighScore");
                    beatLabel.text = "恭喜你成功打败全国[ff0000]" + Mathf.FloorToInt(getBeatInfo(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd)))) + "%[-]的玩家.";
                }
                else
                {
                    Debug.Log("getBeatRatStart.__HighScore");
                    PlatformSDKManager.instance.aldeniaSdk.getBeatRat(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd)));
                }
            }
            else
            {
                beatLabel.gameObject.SetActive(false);
                awardLabelGroup.SetActive(true);
                awardNameLabel.text = awardName;
                // Remaining distance; for example, awardDis 3000 at distance 1800 shows 1200. The
                // value goes negative once the award distance is passed.
                awardDisLabel.text = "" + (PlayerData.self.awardDis - distance);
            }
        }
        else
        {
            // beatLabel is switched on and then off again in this branch, so it ends hidden, while
            // award1 shows the pet picture.
            label1.SetActive(true);
            label2.SetActive(true);
            continueLabel.SetActive(false);
            gift.SetActive(false);
            diamondSprite.SetActive(true);

            awardLabelGroup.SetActive(true);
            beatLabel.gameObject.SetActive(true);
            award1.SetActive(true);
            awardNameLabel.text = WordConfig.PET_NAMES[0];
            // Remaining distance to the first-package award, computed as in the other branch.
            awardDisLabel.text = "" + (PlatformSDKManager.instance.aldeniaSdk.firstPackageDis - distance);
            beatLabel.gameObject.SetActive(false);
            award1.SetActive(true);
            award2.gameObject.SetActive(false);
        }

        // 打点
        if (PlatformSDKManager.instance.aldeniaSdk.competitionParam == 1) {//竞赛开始，复活安装阅读推送时间段打点
            PlatformSDKManager.instance.aldeniaSdk.pushOnAction(3);
        }

        switchPanelLook(isFirstTimeFreeResurrection, isFirstBuyResurrection);

        // Finally offers the double gift box for the resurrection page.
        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.复活界面);
    }

    public void OnDisable()
    {
        isCanClickBtn = true;
    }

    /// <summary>
    /// Estimates the beaten percentage from cached SDK figures. leaveScore / percent is treated as
    /// points per percent, and the score is divided by that ratio and clamped to 1–100. Example:
    /// percent 50 and leaveScore 30000 give 600, so 13200 returns 22. Without cached keys, each
    /// call draws fresh random defaults (30–94 and 20000–39999). A cached leaveScore of 0 makes the
    /// ratio 0, so any positive score returns 100.
    /// </summary>
    public float getBeatInfo(int score)
    {
        float[] res = new float[2];
        res[0] = (float)PlayerPrefs.GetInt("beat_percent", Random.Range(30, 95));
        res[1] = (float)PlayerPrefs.GetInt("beat_leaveScore", Random.Range(20000, 40000));
        float sgs = res[1] / res[0];
        return Mathf.Min(100, Mathf.Max(1, (score * 1f) / (sgs * 1f)));
    }

    /// <summary>
    /// Takes "percent_leftScore"; for example, "87.4%_1200" shows 87.4% and a 1200-point gap, and
    /// caches 87 and 1200 for getBeatInfo. A gap of 0 or less shows the first-place text instead.
    /// Null, empty or underscore-free input changes nothing, and a non-numeric part throws in
    /// int.Parse or float.Parse.
    /// </summary>
    public void onGotBeatOver(string info)
    {
        Debug.Log("onGotBeatOver.");
        if (info != null && info.Length > 0)
        {
            string[] res = info.Split("_"[0]);
            if (res.Length > 1)
            {
                if (int.Parse(res[1]) > 0)
                    beatLabel.text = "你已经击败了全国[ff0000]" + res[0] + "[-]的玩家.\n距离第一名还差" + res[1] + "积分.";
                else
                    beatLabel.text = "恭喜你成功打败全国[ff0000]所有玩家[-].\n成为第一名！";

                int percent = (int)Mathf.Round(float.Parse(res[0].Replace("%", "")));
                setBeatInfo(percent, int.Parse(res[1]));
            }
        }
    }

    private void setBeatInfo(int percent, int leaveScore)
    {
        Debug.Log("percent---------------:" + percent);
        PlayerPrefs.SetInt("beat_percent", percent);
        PlayerPrefs.SetInt("beat_leaveScore", leaveScore);
    }

    // 保存游戏
    void OnSave()
    {
        if (isCanClickBtn)
            isCanClickBtn = false;
        else
            return;
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
        {
            TencentTVPay.self.SaveGame();
            return;
        }
        if (isFirstTimeFreeResurrection)//第一次死亡复活
        {
            // Free revive: it is applied directly, the button is re-enabled, and the stored key is
            // cleared so that the next OnEnable that reads it turns the free revive off.
            PlayerData.self.onSusuivalSuccuss();
            isCanClickBtn = true;
            PlayerPrefs.SetInt("isFirstTimeFreeResurrection", 0);
        }
        else
        {
            PaymentManagerDemo.instance.onPayEquips(501, true);
            Debug.Log("----------------------死亡复活CHARGE-----------------------------------");
        }
    }
    void OnPaymentResult(int result)
    {
        // Forwards the payment result unchanged to PaymentManagerDemo.
        PaymentManagerDemo.instance.onPaymentResult(result);
    }

    /// <summary>
    /// Callback passed to CardUI.Show in OnClose; its bool argument is not read.
    /// </summary>
    private void ShowScoreCountUI(bool b)
    {
        Debug.Log("--------------show ScoreCountUI--------after CardUI");
        UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, true);
        if (ScoreCountPanel.self != null) ScoreCountPanel.self.UpdatePlayerData();
    }

    // 关闭当前UI
    void OnClose()
    {
        // Chooses the next panel. If the player joined a competition, the competition result
        // opens. Otherwise, a run of 300 or more goes through the card draw to the score count,
        // and a shorter run goes to the score count directly. The rank-change and VS panels below
        // can open in addition.
        UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, false);
        if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition)
        {
            UIManager.self.ShowPanel(UIManager.self.competitionCountUI, true);
        }
        else
        {
            if (!(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) < 300))
            {
                CardUI.Show(ShowScoreCountUI, -1);
            }
            else
            {
                Debug.Log("--------------Show ScoreCountUI-----after ResurrectionUI");
                UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, true);
            }
        }

        // 特殊情况
        if (ChallengeManger.self.enterSignType == SignType.Full_Coin || ChallengeManger.self.enterSignType == SignType.Full_Diamond)
        {
            // Needs more than two challenge users and a passed target, and a smaller rank number
            // counts as better. Example: own rank 15, compareRank 0 and a passed target at rank 12
            // store 12 and open rankChangeUI; a later target at rank 13 does not.
            if (ChallengeManger.self.rankChallengeUsersInfo.Length > 2 && GameRunUI.self.prePassTarget != null)
            {
                if (GameRunUI.self.prePassTarget.rank < (compareRank == 0 ? ChallengeManger.self.mChallengeUserInfo.rank : compareRank))
                {
                    compareRank = GameRunUI.self.prePassTarget.rank;
                    UIManager.self.ShowPanel(UIManager.self.rankChangeUI, true);
                }
            }
        }
        if (ChallengeManger.self.IsSinglePK())
        {
            // Compares the adjusted score (formula as in OnEnable) with the enemy's score. On a
            // loss, if virtualEnemyScore equals the enemy score the result is Lose. Otherwise
            // Random.Range(1, 11) yields 1–10 and only 1 passes, so about 1 in 10 becomes Draw.
            if (BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd) > ChallengeManger.self.singleEnemyPKInfo.score)
            {
                ChallengeManger.self.vsUIState = VSState.Win;
            }
            else
            {
                if (ChallengeManger.self.virtualEnemyScore == ChallengeManger.self.singleEnemyPKInfo.score)
                {
                    ChallengeManger.self.vsUIState = VSState.Lose;
                }
                else ChallengeManger.self.vsUIState = Random.Range(1, 11) < 2 ? VSState.Draw : VSState.Lose;
            }

            UIManager.self.ShowPanel(UIManager.self.vsUI, true);
        }

        if (ScoreCountPanel.self != null) ScoreCountPanel.self.UpdatePlayerData();
    }

    // 升级
    void OnUpgrade()
    {
        // Blocks role ids at or beyond roleCount. Otherwise it tags the charge source as this
        // panel, opens UpgradeUI and stops the button pulse.
        int roleId = RoleManager.self.roleId;
        if (roleId >= RoleManager.self.roleCount)
        {
            UIManager.self.showAlertTip("该人物不可升级！", 3.3f);
            return;
        }
        upTip.SetActive(false);
        PaymentManagerDemo.instance.chargeUI = UITag.ResurrectionUITag;
        UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
        StopAllCoroutines();
    }

    // 排行榜
    void OnAward()
    {
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
    }

    void onRankClick()
    {
        // FIFA mode opens the old rank view with the ticket string; otherwise the SDK link rank
        // page opens.
        if (PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA)
        {
            PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "cp", "");
        }
        else
        {
            SDKLinkUIManager.instance.showRank();
        }
    }

    private string getTicketStr()
    {
        // Builds "5_a,15_b,30_c" from the ticket counts; for example, counts 2, 0 and 1 give
        // "5_2,15_0,30_1".
        int ticket5 = ItemDropMgr.GetTicket(5);
        int ticket15 = ItemDropMgr.GetTicket(15);
        int ticket30 = ItemDropMgr.GetTicket(30);
        string ticketStr = "5_" + ticket5 + ",15_" + ticket15 + ",30_" + ticket30;
        return ticketStr;
    }

    private void switchPanelLook(bool isFirstTimeFree, bool isFirstTime)
    {
        // Objs_FirstTime is hidden in both branches and Objs_Normal is shown. The free branch
        // swaps the price labels for continueLabel but does not rebind the aliases, which keep
        // their last values. The other branch binds the aliases to the Normal widgets.
        Objs_FirstTime.SetActive(false);
        Objs_Normal.SetActive(false);
        if (isFirstTimeFree)
        {
            Objs_Normal.SetActive(true);
            label1.SetActive(false);
            label2.SetActive(false);
            diamondSprite.SetActive(false);
            continueLabel.SetActive(true);
        }
        else
        {
            Objs_Normal.SetActive(true);
            score = score_Normal;
            scoreTxt = scoreTxt_Normal;
            upBtn = upBtn_Normal;
            saveBtn = saveBtn_Normal;
            upTip = upTip_Normal;
            levelTipLabel = levelTipLabel_Noraml;
            levelTipGroup = levelTipGroup_Normal;
        }
    }
}
