/*
 * Drives the role-selection screen. It shows one role model at a time, taken from the children of
 * roles, where the child named curRoleId + 1 belongs to role curRoleId. Around it sit a row of
 * node sprites, five portrait thumbnails centred on the current role, and an info board with
 * level, experience, lives and purchase prices. PreRole, NextRole and SetSpecificRole set islock
 * and start a coroutine that walks the old model out, moves curRoleId with wraparound, refreshes
 * portraits and nodes, then walks the new model in before clearing the lock. OnEnable chooses the
 * starting role, rebuilds the nodes and sets buttons from platform SDK flags, while Update
 * refreshes the info board every frame and reads the A/D keys and single-finger swipes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;


/// <summary>
/// Scene-wired panel component; the public GameObjects are mostly toggled by OnEnable and
/// UpdateInfoBoard, and the private fields near the bottom hold the switching and swipe state.
/// </summary>
public class RoleUI : MonoBehaviour {
    public GameObject everyday_Free;
    public GameObject tweenBoard;
    public GameObject nodes;
    public UILabel coin;
    public UILabel diamond;

    public GameObject nodeItemPrefab;
    public ChangeRolesUI roles;
    public GameObject buyButton;
    public GameObject buyTip;
    public GameObject upButton;
    public UILabel level;
    public UISprite exp;
    public UILabel roleInfo2;
    public UILabel specialskill2;
    public UILabel name2;

    public UISprite name2Bg;

    public UILabel price1;
    public UILabel price2;

    public UISprite moneyIcon;
    public UISprite moneyIcon2;

    public GameObject cost1;
    public GameObject cost2;

    public GameObject m_Cost1BackGroundSp;//第一批钱底层背景；

    public Vector3 m_OnePriceCost1Pos;//当只有一个钱的时候，第一代钱的位置
    public Vector3 m_TwoPriceCost1Pos;//当有两个钱的时候，第一代钱的位置

    public GameObject m_BuyTipLabel;

    /// <summary>
    /// Refetched from RoleManager at the start of every UpdateInfoBoard call; only its name and
    /// specialSkill are read here.
    /// </summary>
    RoleConfig roleConfig;

    public UISprite curLife;
    public UISprite starts;
    public UILabel levelTip;
    public GameObject levelTipGroup;

    public GameObject maxSprite;

    public GameObject upgrade;

    public GameObject petIcon;
    public GameObject petHeadIcon;


    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance; other scripts reach
    /// the screen through it.
    /// </summary>
    public static RoleUI self;


    public UILabel unReadNumLabel;//未读邮件数量

    public GameObject unReadNumBack;//邮件背景

    public GameObject tiebaRankBtn;//贴吧排行榜按钮

    public GameObject superGiftBtn;//超值礼包

    public GameObject roleGiftBtn;//见角色礼包


    public GameObject coinBtn;
    public GameObject diamondBtn;
    public GameObject rank360Tip1;
    public GameObject ChallengeRecordButton;


    //比赛
    public GameObject comptitionGroup;
    public UILabel actTitleLabel;

    //new 官方
    public UILabel buyPriceTipLabel;
    public GameObject newPackageBtn;
    #region melon new
    /*
     * 限时礼包面板
     */
    public GameObject LimitGiftGO;
    public UILabel countDown;
    int mseconds;
    /// <summary>
    /// Holds the text SetcountDown writes to countDown: a TimeSpan string with the fractional
    /// seconds cut off.
    /// </summary>
    string countdownstr;
    #endregion

    public GameObject ColJewelLightEffect;
    public GameObject ColJewelTip;
    public GameObject discountTip;
    public GameObject honorUpgradeTip;
    public UILabel buyRoleLabel;

    void Awake()
    {
        // On this one channel symbol the record button is hidden and the coin and diamond buttons
        // lose their colliders and "add" icons, so the two balances become display-only.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
        {
            ChallengeRecordButton.SetActive(false);
            ((Collider)coinBtn.GetComponent<BoxCollider>()).enabled = false;
            ((Collider)diamondBtn.GetComponent<BoxCollider>()).enabled = false;
            ((Component)coinBtn.transform.FindChild("add")).gameObject.SetActive(false);
            ((Component)diamondBtn.transform.FindChild("add")).gameObject.SetActive(false);
        }
        Debug.Log("isOpenVipGift: " + PlatformSDKManager.instance.aldeniaSdk.isOpenVipGift);
        // The super gift button follows the SDK flag on every Awake; self is assigned only after
        // these lookups.
        superGiftBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.isOpenVipGift);

        self = this;
    }

    // Use this for initialization
    void Start() {

        // Start runs once, after the first OnEnable, so this hide is applied once per object
        // lifetime and not again when the panel is re-enabled.
        if (PlatformSDKManager.instance.aldeniaSdk.isOpen360RankPk && PlatformSDKManager.instance.IsQihooChannel())
            ChallengeRecordButton.SetActive(false);
    }

    //BuyCoin & Diamond
    void BuyCoin()
    {
        // The coin and diamond buttons both open the same charge page.
        PlayerData.self.openChargePage();

    }
    void BuyDiamond()
    {
        PlayerData.self.openChargePage();
    }

    void OnEnable()
    {
        // The free-everyday button stays visible until DateManager reports the activity under the
        // redEnvelopeActivity key as taken today.
        if (!DateManager.Instance.isTodayActivityTaken(redEnvelopeActivity)) {
            everyday_Free.gameObject.SetActive(true);
        }else {
            everyday_Free.gameObject.SetActive(false);
        }

        // Clears any lock left by SetlockPlayBtn if the panel was hidden during its 2-second wait,
        // because coroutines stop when the object is deactivated.
        isCanPlay = true;

        buyTip.SetActive(false);

        if (PlatformSDKManager.instance.aldeniaSdk.IsShowActBtn)
        {
            //新年活动
            newYearActBtn.SetActive(true);
        }
        else
        {
            newYearActBtn.SetActive(false);
        }
        // bianpao is the firecracker under role model "12" (role index 11). It is looked up here
        // on every enable, and PreRole, NextRole and OnDisable use the field directly, so it must
        // be set before any of them run.
        bianpao = ((Component)((Component)roles).transform.FindChild("12").FindChild("bianpao")).gameObject;
        bianpao.SetActive(false);
        isAllRoleGiftSpecialHandle = false;

        if (PaymentManagerDemo.instance.paymentSdk.isCTCard())
        {
            discountTip.SetActive(true);
        }
        else
        {
            discountTip.SetActive(false);
        }

        // When the activity is open but no button texture is loaded, neither the texture nor the
        // sprite is toggled, and the previous state stays.
        if (JewelManager.instance.isOpenActivity)
        {
            if (JewelManager.instance.JewelButtonTex != null)
            {
                ((Component)everyDayBtnTex).gameObject.SetActive(true);
                ((Component)everyDayBtnSpt).gameObject.SetActive(false);
                everyDayBtnTex.mainTexture = JewelManager.instance.JewelButtonTex;
            }
        }
        else 
        {
            ((Component)everyDayBtnTex).gameObject.SetActive(false);
            ((Component)everyDayBtnSpt).gameObject.SetActive(true);
        }


        comptitionGroup.SetActive(false);

        //tieba tools
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
            tiebaRankBtn.SetActive(true);
        else
            tiebaRankBtn.SetActive(false);


        // In the ranked-PK mode the competition group stays hidden, because the else branch is the
        // only place that can show it.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            rank360Tip1.SetActive(true);
        else
        {
            rank360Tip1.SetActive(false);
            if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition && PlatformSDKManager.instance.aldeniaSdk.competitionData != null)
            {
                // The ?? "" turns a null title into an empty one, so the group appears only when a
                // non-empty title exists.
                if ((PlatformSDKManager.instance.aldeniaSdk.competitionData.title ?? "") != "")
                {
                    comptitionGroup.SetActive(true);
                    actTitleLabel.text = PlatformSDKManager.instance.aldeniaSdk.competitionData.title ?? "";   
                }
            }

            else
                comptitionGroup.SetActive(false);


        }
        // Picks the starting role. It is forced to monkeyKingId when the guide is off and the play
        // count is 1, set to the manager's current role on the very first enable, and otherwise
        // advanced to the next locked role. If the switch flag is off, curRoleId keeps its last
        // value.
        if (PlatformSDKManager.instance.aldeniaSdk.isOpenSwitchRole)
        {
            if ((!PlayerData.self.isGuide)&&(PlayerData.self.GetPlayTime() == 1))
            {
                curRoleId = RoleManager.monkeyKingId;
            }
            else if (isFirst)
            {
                curRoleId = RoleManager.self.roleId;
                // isFirst is static, so only the first enable across all instances in the process
                // takes the current-role branch.
                isFirst = false;
            }
            else
            {
                curRoleId = RoleManager.self.GetNextLockId(curRoleId);
            }
        }
        islock = false;
        // The role music is skipped exactly once when MainUI has set its flag; the flag is cleared
        // here so the next enable plays the music.
        if (MainUI.self != null && MainUI.self.gameObject.activeInHierarchy)
        {
            if (MainUI.self.isGuangtouqiangRoleui)
            {
                MainUI.self.isGuangtouqiangRoleui = false;
            }
            else 
            {
                MusicManager.self.PlayRoleMusic(true, curRoleId);
            }
        }
        else
        {
            MusicManager.self.PlayRoleMusic(true, curRoleId);
        }

        // These calls all read curRoleId, so they must follow the selection above. createNodes
        // also runs UpdateNodes, which selects the role in RoleManager if it is unlocked.
        createNodes();
        roles.StandAnim(curRoleId);
        OnChangePetVisible();
        FlushPetButton();
        ResetRolePortrait(curRoleId);
        PlatformSDKManager.instance.aldeniaSdk.GetNeverReadMailNum();

        if(PlatformSDKManager.instance.aldeniaSdk.competitionParam == 1){
            PlatformSDKManager.instance.aldeniaSdk.pushOnAction(4);
        }

        // Unlike most buttons here, these two SDK-driven checks run on every enable, so the panels
        // they open can reappear each time the screen is shown.
        newPackageBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.isOpenRoleBtn);

        #region melon new
        /**
         * 打开角色选择界面的时候
         * 如果无限次数满足就打开限时礼包
         * 
         * **/

        if (PlatformSDKManager.instance.aldeniaSdk.IsShowSmallAmountGift(2))
        {
            // Opens the limit-gift panel on top of this screen when the SDK allows the
            // small-amount gift for the argument 2.
            UIManager.self.ShowPanel(UIManager.self.LimitGiftUI, true);
        }

        #endregion

        #region new package
        //执行打开二合一盒子的任务,type是界面的id
        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.选人界面);
        #endregion
    }

    /// <summary>
    /// 刷新按钮文字
    /// </summary>
    public void RefreshBuyLabel()
    {
        // Picks the purchase button label: one text for a buyable role, a second for special
        // roles, and a third when buying is turned off in the SDK.
        if (PlatformSDKManager.instance.aldeniaSdk.isShowBuy)
        {
            buyRoleLabel.text = "购 买";
            if (RoleManager.self.IsSpecialRole(curRoleId))
                buyRoleLabel.text = "解 锁";
        }
        else
        {
            buyRoleLabel.text = "领 取";
        }
    }

    // 宝石界面按钮的感叹号
    public void ResetColJewelTip()
    {
        // The exclamation mark needs both a completed jewel task and the "isCompleteTodayTask"
        // preference not set to 1; the preference defaults to 0 when missing.
        if (JewelManager.instance.IsCompleteTask() && PlayerPrefs.GetInt("isCompleteTodayTask", 0) != 1)
        {
            ColJewelTip.SetActive(true);
        }
        else
            ColJewelTip.SetActive(false);
    }

    //刷新邮件的数量，并显示背景
    public void RefreshLabel(int num)
    {
        // Zero or a negative count hides the badge and clears its text; for example 3 shows "3".
        if (num > 0)
        {
            unReadNumBack.SetActive(true);
            unReadNumLabel.text = "" + num;
        }
        else
        {
            unReadNumBack.SetActive(false);
            unReadNumLabel.text = "";
        }
    }

    /// <summary>
    /// Rebuilds one node per role under nodes. Each node is named "1" to roleCount so UpdateNodes
    /// can find it by name, and node i - 1 stands for role i - 1.
    /// </summary>
    void createNodes()
    {
        int count = RoleManager.self.roleCount;

        //删除上一个
        if (nodeList != null)
        {
            foreach (GameObject go in nodeList)
            {
                // Destroys the previous row first, so repeated enables do not stack duplicate
                // nodes under the grid.
                DestroyObject(go);
            }
            nodeList = null;
        }

        nodeList = new GameObject[count];

        for (int i = 1; i <= count; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(nodeItemPrefab) as GameObject;
            go.name = "" + i;

            go.transform.parent = nodes.transform;
            go.GetComponent<UISprite>().MakePixelPerfect();
            // Nodes are spaced 50 units apart from the grid origin; for example, node 3 sits at x
            // = 100.
            go.transform.localPosition = new Vector3(50 * (i - 1), 0, 0);
            
            nodeList[i - 1] = go;
            // The current role's node gets the highlight sprite at scale 1.1. Other nodes get one
            // of two sprites depending on unlock state, at scale 1, the same rule UpdateNodes
            // applies.
            if (i - 1 == curRoleId)
            {
                go.GetComponent<UISprite>().spriteName = "201406212012";
                go.transform.localScale = new Vector3(1.1f, 1.1f, 1);
            }
            else
            {
                if (RoleManager.self.IsRoleUnlock(i - 1))
                {
                    go.GetComponent<UISprite>().spriteName = "201406212010";
                }
                else
                {
                    go.GetComponent<UISprite>().spriteName = "201406212011";
                }

                go.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // Shifts the row left by half its total width to centre it; with cellWidth 50 and 12
        // roles, x becomes -300.
        nodes.transform.localPosition = new Vector3(-nodes.GetComponent<UIGrid>().cellWidth * count * 0.5f, nodes.transform.localPosition.y, nodes.transform.localPosition.z);
        UpdateNodes();
    }

    public void OnVip()
    {
        // Records where the VIP panel was opened from before showing it, and on one channel closes
        // the banner and interstitial ads first.
        UI_VIPShowPanel.chargeUI_From_Type = 4;
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TecentAdvertisement"){
            PaymentManagerDemo.instance.paymentSdk.closeBannerAd();
            PaymentManagerDemo.instance.paymentSdk.closeInterstitialAd();
        }
        SendLogManager.instance.SendPageLog(2, "角色选择界面", "黄金vip", "点击vip按钮的人数");
        UIManager.self.ShowPanel(UIManager.self.VIPShowPanel, true);
    }

    /// <summary>
    /// Hides the firecracker and puts the current model back to idle whenever the panel is
    /// deactivated, including when OnUpgrade disables this component.
    /// </summary>
    void OnDisable()
    {
        bianpao.SetActive(false);
        roles.PlayIdle(curRoleId);
    }


    /// <summary>
    /// Ignored while a role switch coroutine holds islock, so the main UI is not told to return
    /// mid-animation.
    /// </summary>
    void OnClose()
    {
        if (!islock)
            UIManager.self.MainUI.SendMessage("OnShopBack");
    }

    /// <summary>
    /// Called every frame from Update and after each role switch. It rewrites the balances, level,
    /// experience bar, role text and the whole unlock/purchase section for curRoleId.
    /// </summary>
    public void UpdateInfoBoard()
    {
        roleConfig = RoleManager.self.GetRoleConfig(curRoleId);

        coin.text = PlayerData.Coin.ToString();
        diamond.text = PlayerData.Diamond.ToString();

        level.text = ExpManager.self.GetCurLevel(curRoleId) + "";
        exp.fillAmount = ExpManager.self.GetCurLevelPercent(curRoleId);

        // Roles 0 and 1 get fixed taglines after their names; every other role shows its special
        // skill.
        if (curRoleId == 0) name2.text = roleConfig.name + ": 我要做世界上最聪明的大熊";
        else if (curRoleId == 1) name2.text = roleConfig.name + ": 我是熊二！闪亮登场!";
        else name2.text = roleConfig.name + ": " + roleConfig.specialSkill;

        name2.MarkAsChanged();

        buyPriceTipLabel.gameObject.SetActive(false);

        // An unlocked role hides all purchase widgets and shows the upgrade state. When MaxLifes
        // is 5 and CurLifes is 3, the upgrade button stays and levelTip shows "2"; at the maximum,
        // the max sprite replaces them.
        if (RoleManager.self.IsRoleUnlock(curRoleId))
        {
            cost1.SetActive(false);
            cost2.SetActive(false);
            buyButton.SetActive(false);
            buyTip.SetActive(false);
            upButton.SetActive(true);

            if (RoleManager.self.MaxLifes[curRoleId] > RoleManager.self.CurLifes[curRoleId])
            {
                upButton.SetActive(true);
                maxSprite.SetActive(false);
                levelTipGroup.gameObject.SetActive(true);
                levelTip.text = "" + (RoleManager.self.MaxLifes[curRoleId] - RoleManager.self.CurLifes[curRoleId]);
            }
            else
            {
                upButton.SetActive(false);
                maxSprite.SetActive(true);
                levelTipGroup.gameObject.SetActive(false);
            }
        }
        else
        {
            cost1.SetActive(true);
            buyButton.SetActive(true);
            if (PlatformSDKManager.instance.scriptDefineSymbol != "Channel_TencentTV")
                buyTip.SetActive(true);
            upButton.SetActive(false);
            maxSprite.SetActive(false);
            levelTipGroup.gameObject.SetActive(false);

            BuyItem buyItem;
            // Maps the role to a charge item. Roles 0 to 3 use ROLE_COUPON + id, and later roles
            // skip one enum value, so role 5 uses ROLE_COUPON + 6. OnBuy uses the same mapping,
            // and the two must stay in step.
            if (curRoleId < 4)
            {
                buyItem = PaymentManagerDemo.instance.getBuyItem((ChargeItemEnum)(ChargeItemEnum.ROLE_COUPON + curRoleId));
            }
            else
            {
                buyItem = PaymentManagerDemo.instance.getBuyItem((ChargeItemEnum)(ChargeItemEnum.ROLE_COUPON + curRoleId + 1));
            }

            costType1 = (BuyCostType)buyItem.getCostType1();
            costType2 = (BuyCostType)buyItem.getCostType2();

            // For melon and peach costs the first price shows owned/required, so owning 3 of a
            // 10-cost shows "3/10". RMB gets a currency suffix, and other types show the bare
            // price.
            if (costType1 == BuyCostType.MELON_TYPE)
                price1.text = PlayerData.Melon + "/" + buyItem.getPrice1();
            else if (costType1 == BuyCostType.PEACH_TYPE)
                price1.text = PlayerData.Peach + "/" + buyItem.getPrice1();
            else if (costType1 == BuyCostType.RMB_TYPE)
                price1.text = buyItem.getPrice1() + "元";
            else
                price1.text = "" + buyItem.getPrice1();


            moneyIcon.spriteName = WordConfig.getRoleCostSpriteName(costType1);


            if (PlatformSDKManager.instance.aldeniaSdk.isNeedSmallBuyTip())
            {
                //小额付费提示
                ChargeItem chargeItem = PaymentManagerDemo.instance.getChargeItem(buyItem.chargeId);
                buyPriceTipLabel.gameObject.SetActive(true);
                // Roles 1 and 4 get no "not enough diamonds" prefix before the charge item's
                // confirmation text.
                buyPriceTipLabel.text = (curRoleId == 1 || curRoleId == 4 ? "" : "若钻石不足，")+ chargeItem.confirmDes;
            }


            // A positive second price moves cost1 to its two-price position and shows the
            // background and tip label. Some cases below hide them again.
            if (buyItem.getPrice2() > 0F)
            {
                cost2.SetActive(true);
                cost1.gameObject.transform.localPosition = m_TwoPriceCost1Pos;

                m_Cost1BackGroundSp.SetActive(true);
                m_BuyTipLabel.SetActive(true);

                moneyIcon2.spriteName = WordConfig.getRoleCostSpriteName(costType2);
                // This comparison relies on the declaration order of BuyCostType: types up to
                // GOLD_TYPE show only the number.
                if (costType2 <= BuyCostType.GOLD_TYPE)
                {
                    price2.text = "" + buyItem.getPrice2();
                }
                else
                {
                    // Here the order is reversed compared with price1 (required/owned).
                    if (costType2 == BuyCostType.MELON_TYPE)
                        price2.text = buyItem.getPrice2() + "/" + PlayerData.Melon;
                    else if (costType2 == BuyCostType.PEACH_TYPE)
                        price2.text = buyItem.getPrice2() + "/" + PlayerData.Peach;
                    else if (costType2 == BuyCostType.RMB_TYPE)
                    {
                        // An RMB second price is shown only for roles 1 and 4. For every other
                        // role the layout falls back to the single-price arrangement, the same as
                        // the else branch below.
                        if (curRoleId == 1 || curRoleId == 4)
                        {
                            price2.text = buyItem.getPrice2() + "元";
                        }
                        else
                        {
                            //除去小熊,金箍棒,其它都没有价格2
                            cost2.SetActive(false);
                            cost1.gameObject.transform.localPosition = m_OnePriceCost1Pos;

                            m_Cost1BackGroundSp.SetActive(false);
                            m_BuyTipLabel.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                cost2.SetActive(false);
                cost1.gameObject.transform.localPosition = m_OnePriceCost1Pos;

                m_Cost1BackGroundSp.SetActive(false);
                m_BuyTipLabel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Slides the board back to local origin over 0.3 seconds; TweenOut moves it to x = 500 over
    /// the same time.
    /// </summary>
    void TweenIn()
    {
        iTween.MoveTo(tweenBoard, iTween.Hash("position", new Vector3(0, 0, 0), "time", 0.3f, "isLocal", true));
    }

    void ResetTweenBoardPosition()
    {
        tweenBoard.transform.localPosition = Vector3.zero;
    }

    void TweenOut()
    {
        iTween.MoveTo(tweenBoard, iTween.Hash("position", new Vector3(500, 0, 0), "time", 0.3f, "isLocal", true));
    }

    /// <summary>
    /// The islock check drops presses that arrive while a switch is running. The coroutine is
    /// started by name, so it can also be stopped by name.
    /// </summary>
    void PreRole()
    {
        if (!islock)
        {
            islock = true;
            bianpao.SetActive(false);
            StartCoroutine("SwitchToPreRole");
        }
    }

    void NextRole()
    {
        if (!islock)
        {
            islock = true;
            bianpao.SetActive(false);
            StartCoroutine("SwitchToNextRole");
        }
    }
    /// <summary>
    /// Walks the current model out, moves to the next role with wraparound, and walks the new model
    /// in. islock stays set throughout and is cleared on every exit path.
    /// </summary>
    IEnumerator SwitchToNextRole()
    {
        GameObject target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;

        if (target.animation != null)
        {
            target.animation.Play("WalkOutMirror");
            // Waits for the exit clip to finish before hiding the model; models without an
            // Animation component are hidden at once.
            yield return new WaitForSeconds(target.animation["WalkOutMirror"].length);
        }
        target.SetActive(false);
        // Wraps past the last role: with roleCount 12, role 11 becomes 0.
        curRoleId++;
        curRoleId %= RoleManager.self.roleCount;
        ResetRolePortrait(curRoleId);
        UpdateNodes();

        // For roles above index 8 whose model is not downloaded, the coroutine ends here. The lock
        // is released, but no model is shown for this role and the info board is not refreshed.
        if (curRoleId > 8)
        {
            if (CheckLoadRole(curRoleId))
            {
                islock = false;
                yield break;
            }
        }

        target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
        target.SetActive(true);
        target.animation.Play("WalkIntoMirror");
        yield return new WaitForSeconds(target.animation["WalkIntoMirror"].length);
        UpdateInfoBoard();
        MusicManager.self.PlayRoleMusic(true, curRoleId);
        // Queues the role's own idle clip (for example "Idle4" for role 3) if the model has one,
        // then the generic "Idle". For role 11 it also shows the firecracker and starts its clip
        // immediately.
        if (target.animation["Idle" + (curRoleId + 1)] != null)
        {
            target.animation.PlayQueued("Idle" + (curRoleId + 1));

            if (curRoleId == 11)
            {
                GameObject go = ((Component)target.transform.FindChild("bianpao")).gameObject;
                go.SetActive(true);
                go.animation.PlayQueued("bianpao", QueueMode.PlayNow);
            }
        }
        target.animation.PlayQueued("Idle");

        // Keeps the lock for one more walk-in length after the walk-in has finished, so swipes
        // during the idle transition are ignored.
        yield return new WaitForSeconds(target.animation["WalkIntoMirror"].length);
        islock = false;
    }
    /// <summary>
    /// Returns true when the role's model is not downloaded, which tells the switch coroutines to
    /// stop early.
    /// </summary>
    bool CheckLoadRole(int roleId)
    {
        if (RoleManager.self.IsRoleModelDownload(roleId))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Swaps the visible model instantly, with no animation, lock, node refresh or info-board
    /// update. Callers such as ResetRoleByShoes do those follow-up steps themselves.
    /// </summary>
    public void SwitchToSpecificRole(int id)
    {
       GameObject target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
       target.SetActive(false);
       curRoleId = id;
        target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
            target.SetActive(true);
            ResetRolePortrait(id);
    }

    /// <summary>
    /// 鞋子界面关闭后回到鞋子所属的角色：显示该角色，并按解锁情况显示或隐藏其鞋子
    /// </summary>
    public void ResetRoleByShoes(int roleId)
    {
        // Switches only when the shoes belong to a different role; in both cases the target
        // model's shoes are then shown or hidden.
        if (roleId != curRoleId)
        {
            SwitchToSpecificRole(roleId);
            UpdateNodes();
        }
        ShoesItem shoes = ShoesUI.GetShoesItemByBindId(roleId);
        GameObject target = roles.transform.FindChild((roleId + 1).ToString()).gameObject;
        // Shoes are shown only when a shoe item is bound to this role and the player has unlocked
        // it.
        BearGameManager.getInstance().mInf.SetShoesShowAndHide(target, shoes != null && PlayerData.self.IsShoesUnlock(shoes.id));
    }

    //跑酷中拾取的鞋子id（BearGameInfimpl.SetShoesInGameId）
    public int getShoeInGameId = 0;
    /// <summary>
    /// Mirror of SwitchToNextRole going backwards. One difference: the firecracker clip here plays
    /// at once with Play instead of being queued with PlayNow.
    /// </summary>
    IEnumerator SwitchToPreRole()
    {
        GameObject target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
        if (target.animation != null)
        {
            target.animation.Play("WalkOutMirror");
            yield return new WaitForSeconds(target.animation["WalkOutMirror"].length);

        }
        target.SetActive(false);
        curRoleId--;
        int count = RoleManager.self.roleCount;
        // Adding count before the modulo keeps the index non-negative: with 12 roles, 0 - 1
        // becomes (-1 + 12) % 12 = 11.
        curRoleId = (curRoleId + count) % count;
        ResetRolePortrait(curRoleId);
        UpdateNodes();

        if (curRoleId > 8)
        {
            if (CheckLoadRole(curRoleId))
            {
                islock = false;
                yield break;
            }
        }

        target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
        target.SetActive(true);
        target.animation.Play("WalkIntoMirror");
        yield return new WaitForSeconds(target.animation["WalkIntoMirror"].length);
        UpdateInfoBoard();
        MusicManager.self.PlayRoleMusic(true, curRoleId);
        if (target.animation["Idle" + (curRoleId + 1)] != null)
        {
            target.animation.PlayQueued("Idle" + (curRoleId + 1));
            if (curRoleId == 11)
            {
                GameObject go = ((Component)target.transform.FindChild("bianpao")).gameObject;
                go.SetActive(true);
                go.animation.Play("bianpao");
            }
        }
        target.animation.PlayQueued("Idle");

        yield return new WaitForSeconds(target.animation["WalkIntoMirror"].length);
        islock = false;
    }

    /// <summary>
    /// The requested id is stored even when a switch is already running. It is not acted on then,
    /// and it waits for the next SpecificRole run.
    /// </summary>
    public void SetSpecificRole(int i)
    {
        specificRoleID = i;
        if (!islock)
        {
            islock = true;
            StartCoroutine("SpecificRole");
        }
    }
    IEnumerator SpecificRole()
    {
        GameObject target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
        if (target.animation != null)
        {
            target.animation.Play("WalkOutMirror");
            yield return new WaitForSeconds(target.animation["WalkOutMirror"].length);
        }
        target.SetActive(false);
        // A specificRoleID of -1 means the current role is kept and only walked out and back in.
        if (specificRoleID != -1)
        {
            curRoleId = specificRoleID;
        }
        ResetRolePortrait(curRoleId);
        UpdateNodes();

        if (curRoleId > 8)
        {
            if (CheckLoadRole(curRoleId))
            {
                islock = false;
                yield break;
            }
        }

        target = ((Component)((Component)roles).transform.FindChild((curRoleId + 1).ToString())).gameObject;
        target.SetActive(true);
        target.animation.Play("WalkIntoMirror");
        // Unlike the next/previous coroutines, this one updates the board and music right after
        // the walk-in starts, without waiting for it to finish.
        UpdateInfoBoard();
        MusicManager.self.PlayRoleMusic(true, curRoleId);
        if (target.animation["Idle" + (curRoleId + 1)] != null)
        {
            target.animation.PlayQueued("Idle" + (curRoleId + 1));
        }
        target.animation.PlayQueued("Idle");

        yield return new WaitForSeconds(target.animation["WalkIntoMirror"].length);
        islock = false;
    }

    /// <summary>
    /// Restyles the existing nodes for the current role and then writes the lives bar and star
    /// strip. With zero roles it returns before indexing any per-role array.
    /// </summary>
    public void UpdateNodes()
    {
        if (RoleManager.self.roleCount == 0) return;

        int count = RoleManager.self.roleCount;

        for (int i = 0; i < count; i++)
        {
            GameObject node = nodes.transform.FindChild((i + 1).ToString()).gameObject;
            if (node == null)
            {
                continue;
            }

            if (i == curRoleId)
            {
                node.GetComponent<UISprite>().spriteName = "201406212012";
                node.transform.localScale = new Vector3(1.1f, 1.1f, 1);
            }
            else
            {
                if (RoleManager.self.IsRoleUnlock(i))
                {
                    node.GetComponent<UISprite>().spriteName = "201406212010";
                }
                else
                {
                    node.GetComponent<UISprite>().spriteName = "201406212011";
                }

                node.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // Only an unlocked role becomes the selected role in RoleManager; browsing to a locked
        // role keeps the earlier selection.
        if (RoleManager.self.IsRoleUnlock(curRoleId))
            RoleManager.self.SelectRole(curRoleId);

        // Lives fill a bar out of 5, so 3 lives give 0.6. Stars widen the sprite by 50 per level
        // at a fixed height of 46, so level 3 gives 150 by 46.
        curLife.fillAmount = ((float)RoleManager.self.CurLifes[curRoleId]) / 5F;
        starts.GetComponent<UISprite>().SetDimensions(RoleManager.self.startsLevel[curRoleId] * 50, 46);

    }

    void OnSelected()
    {
        RoleManager.self.SelectRole(curRoleId);
    }

    /// <summary>
    /// Disabling the component stops Update, so the per-frame board refresh and swipe input stop,
    /// and OnDisable fires. Something outside this code must re-enable it.
    /// </summary>
    void OnUpgrade()
    {
        enabled = false;
        PaymentManagerDemo.instance.chargeUI = UITag.ChooseRoleUI;
        UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
    }
    /// <summary>
    /// On the TV channel the purchase goes through its own payment object; elsewhere the charge
    /// item index uses the same role-to-enum offset as UpdateInfoBoard.
    /// </summary>
    void OnBuy()
    {
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
            TencentTVPay.self.BuyRole(curRoleId);
        else
        {
            if (curRoleId < 4)
            {
                PaymentManagerDemo.instance.onPayEquips((int)ChargeItemEnum.ROLE_COUPON + curRoleId, false);
            }
            else
            {
                PaymentManagerDemo.instance.onPayEquips((int)ChargeItemEnum.ROLE_COUPON + curRoleId + 1, false);
            }
        }
    }
    public void OnFairyClick()
    {
        SendLogManager.instance.SendPageLog(2, "角色选择界面", "宠物", "点击宠物按钮的人数");
        UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
    }

    /// <summary>
    /// 关闭超值礼包弹出框
    /// </summary>
    void CloseSuperGift()
    {
        UIManager.self.ShowPanel(UIManager.self.superGriftGroup, false);
    }

    /// <summary>
    /// //打开超值礼包弹出框
    /// </summary>
    void OnSuperGift()
    {
        UIManager.self.ShowPanel(UIManager.self.superGriftGroup, true);
    }

    /// <summary>
    /// 进入滚动公告（官方360）
    /// </summary>
    void onNewPackageClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.openOldRank("", "role", "");
    }

    void OnRoleGiftClick()
    {
        UIManager.self.ShowPanel(UIManager.self.roleGiftGroup, true);
        RoleGiftGroup.instance.isFromRoleUI = true;
    }

    //按检查 修改宠物的图标显示状态（如果未绑定显示宠物召唤石，绑定了显示宠物头像）
    public void FlushPetButton()
    {

        // The first visible pet wins and the loop stops. An empty pets array leaves the earlier
        // isBingPetb and bingPetId unchanged.
        for (int i = 0; i < FairyManager.self.pets.Length; i++)
        {
            if (FairyManager.self.getPetVisible(i))
            {
                isBingPetb = true;
                bingPetId = i;
                break;
            }
            else
            {
                isBingPetb = false;
                bingPetId = -1;
            }
        }
        if (isBingPetb)
        {
            petIcon.SetActive(false);
            petHeadIcon.SetActive(true);
            // The head sprite is looked up by pet index in petSpriteName, which has nine entries.
            petHeadIcon.GetComponent<UISprite>().spriteName = petSpriteName[bingPetId];
        }
        else
        {
            petIcon.SetActive(true);
            petHeadIcon.SetActive(false);
        }


    }

    void OnRecordClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.showMailDialog();
    }



    public void OnYiyuanButton()
    {
        // Stops opening the reward UI once the stored claim count reaches 4.
        if (PlayerUtils.GetInt("GetYiyuanCount", 0) >= 4)
        {
            return;
        }
        RewardUI.Show(ShowUIType.FromyiyuanLibao);
    }

    bool isBingPetb = false;
    int bingPetId = -1;


    /// <summary>
    /// Copies the first visible pet's egg bonuses into FairyManager. If no pet is visible, each
    /// iteration writes the reset values, so all bonuses end at 0 or false.
    /// </summary>
    public void OnChangePetVisible()
    {
        for (int i = 0; i < FairyManager.self.pets.Length; i++)
        {
            if (FairyManager.self.getPetVisible(i))
            {
                PetEggNode egg = PetEggManager.GetInstance().GetPetEgg("" + (i + 1));
                // A zero base stat gives no bonus regardless of level; otherwise (stat + level) is
                // scaled by 0.01, so score 5 at level 2 gives 0.07.
                FairyManager.self.scoreAdd = (egg.score == 0 ? 0 : (egg.score + egg.level)) * 0.01f;
                FairyManager.self.coinAdd = (egg.gold == 0 ? 0 : (egg.gold + egg.level)) * 0.01f;

                FairyManager.self.isFairyHelmet = ((egg.defend == 0) ? 0 : 1) != 0;
                // Fly and box-drop need their flag set to 1 and an unlock level no higher than the
                // egg level + 1; helmet and revive only need a non-zero value.
                FairyManager.self.isFly = ((egg.fly == 1 && egg.flyLevel <= egg.level + 1) ? 1 : 0) != 0;
                FairyManager.self.isBoxDrop = ((egg.boxdrop == 1 && egg.dropBoxLevel <= egg.level + 1) ? 1 : 0) != 0;
                FairyManager.self.isSurrection = ((egg.revive == 0) ? 0 : 1) != 0;

                break;
            }
            else
            {
                FairyManager.self.scoreAdd = 0;
                FairyManager.self.coinAdd = 0;
                FairyManager.self.isFairyHelmet = false;
                FairyManager.self.isFly = false;
                FairyManager.self.isBoxDrop = false;
                FairyManager.self.isSurrection = false;
            }
        }
    }

    #region PC调试触发左右按键
    // Update is called once per frame
    int[] posx = new int[] { -87, -87, -109, -109, -135, -135, -135, -135 };

    /// <summary>
    /// Runs each frame: the honor and gift button states, a full info-board refresh, then keyboard
    /// and swipe input, which is skipped when UIManager blocks selection.
    /// </summary>
    void Update()
    {
        if (AdvancedManager.instance.IsCanUpgrade())
            honorUpgradeTip.SetActive(true);
        else
            honorUpgradeTip.SetActive(false);


        if (RoleManager.self.IsUnLockAll())
            roleGiftBtn.SetActive(false);
        else
            roleGiftBtn.SetActive(true);

        UpdateInfoBoard();

        if (!UIManager.self.isCanTouchSelect())
            return;

        if (Input.GetKeyDown(KeyCode.A))
        {
            PreRole();
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            NextRole();
        }


        // With no touch the swipe state resets and active is re-armed, so each finger contact can
        // trigger at most one switch.
        int touchCount = Input.touchCount;
        if (touchCount == 0)
        {
            mouse = Vector2.zero;
            active = true;
        }
        else if (touchCount == 1 && active)
        {
            Touch touch = Input.GetTouch(0);
            // The anchor point is taken on Began, Ended or Canceled; the movement is measured from
            // it to the current position.
            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                mouse = touch.position;
            if (mouse != Vector2.zero)
            {
                Vector2 mouseDown = touch.position;
                // Dotting the up vector with the normalized drag direction gives the cosine from
                // vertical. Keeping it between -0.6 and 0.6 accepts only mostly horizontal drags.
                float n = Vector2.Dot(mouseUp, (mouseDown - mouse).normalized);

                if (n > -angleValue && n < angleValue)
                {
                    // A leftward drag of at least 20 pixels goes to the next role; for example,
                    // from x 300 to 270 is 30 and triggers NextRole. A rightward drag goes to the
                    // previous role.
                    if (mouse.x - mouseDown.x >= length)
                    {
                        Debug.Log("left!!!!!" + (mouse.x - mouseDown.x));
                        NextRole();
                        active = false;
                    }
                    else if (mouseDown.x - mouse.x >= length)
                    {
                        Debug.Log("right!!!!!" + (mouseDown.x - mouse.x));
                        PreRole();
                        active = false;
                    }
                }
            }
            else
            {
                mouse = touch.position;
            }

        }
    }
    /// <summary>
    /// One node per role, built by createNodes; index i holds the node named i + 1.
    /// </summary>
    GameObject[] nodeList = null;

    public static bool isFirst = true;

    /// <summary>
    /// Cost types of the current role's charge item, set in the locked branch of UpdateInfoBoard.
    /// </summary>
    BuyCostType costType1 = BuyCostType.NONE_TYPE;
    BuyCostType costType2 = BuyCostType.NONE_TYPE;

    /// <summary>
    /// Target for SpecificRole; -1 means the current role is kept.
    /// </summary>
    int specificRoleID = -1;


    /// <summary>
    /// Swipe state: the anchor point, the reference direction for the angle test, the cosine limit,
    /// the minimum pixel distance, and whether a swipe may still fire for this touch.
    /// </summary>
    Vector2 mouse = Vector2.zero;
    Vector2 mouseUp = Vector2.up;
    float angleValue = 0.6f;
    float length = 20;
    bool active = true;
    #endregion 

    public void OnClickPuzzleButton()
    {
        SendLogManager.instance.SendPageLog(2, "角色选择界面", "奖品", "点击奖品按钮的人数");
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
    }

    public void OnClickLimitGiftButton()
    {
        UIManager.self.ShowPanel(UIManager.self.LimitGiftUI, true);
    }

    public void OnClickHonorButton()
    {
        AdvancedManager.instance.isFromRoleUI = true;
        UIManager.self.ShowPanel(UIManager.self.HonorUPanelUI, true);

        SendLogManager.instance.SendPageLog(1, "角色选择界面", "荣誉勋章界面", "点击PK勋章的次数");
    }

    public void OnClickDeathRelayButton()
    {
        UIManager.self.ShowPanel(UIManager.self.DeathRelayPanleUI, true);
    }


    public void OnClickBigDrawBtn()
    {
        UIManager.self.ShowPanel(UIManager.self.LotteryUI, true);
    }

    /// <summary>
    /// Portrait thumbnails indexed by role id; ResetRolePortrait indexes them up to roleCount - 1.
    /// </summary>
    public GameObject[] mRolePortrait;
    public UITexture everyDayBtnTex;
    public UISprite everyDayBtnSpt;
    public UITexture rolePic;
    public GameObject newYearActBtn;
    GameObject bianpao;
    TweenPosition tp;

    /// <summary>
    /// Index of the role shown. Model children and portrait slots use curRoleId + 1 as their name,
    /// while node and life arrays use the index itself.
    /// </summary>
    public int curRoleId = 0;
    /// <summary>
    /// Set while a switch coroutine runs; it blocks further switches and OnClose.
    /// </summary>
    public bool islock = false;

    string[] petSpriteName = new string[] { "pet_fyh", "pet_jxxm", "pet_fyl", "pet_fth", "pet_xts", "pet_xem", "pet_jytm", "pet_rzm", "pet_sdl" };

    /// <summary>
    /// Shows five portraits centred on roleId, starting two before it with wraparound. With 12
    /// roles and roleId 0, it shows 10, 11, 0, 1 and 2, and the middle slot is enlarged.
    /// </summary>
    private void ResetRolePortrait(int roleId)
    {
        roleId -= 2;
        if (roleId < 0)
        {
            roleId += RoleManager.self.roleCount;
        }

        // All portraits are hidden and reset to scale 0.5 first, so those left out of the five
        // stay hidden.
        for (int i = 0; i < mRolePortrait.Length; i++)
        {
            mRolePortrait[i].SetActive(false);
            mRolePortrait[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        GameObject target;
        for (int i = 0; i < 5; i++)
        {
            roleId %= RoleManager.self.roleCount;
            target = mRolePortrait[roleId];
            target.transform.localPosition = mPortraitPos[i];
            target.SetActive(true);

            if (i == 2)
            {
                target.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
            }
            roleId++;
        }
    }

    /// <summary>
    /// Needs a non-empty server date string and a network connection. A closed activity gets a
    /// 3.3-second alert, and a missing connection or date gets a 1.5-second alert.
    /// </summary>
    public void OnEverydayTaskUIOpen()
    {
        if (PlatformSDKManager.instance.aldeniaSdk.datatimes != "" && PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            if (JewelManager.instance.isOpenActivity)
            {
                SendLogManager.instance.SendPageLog(2, "人物选择界面", "每日挑战", "进入每日挑战界面次数");
                UIManager.self.ShowPanel(UIManager.self.EverydayTaskPanelUI, true);
            }
            else
            {
                UIManager.self.showAlertTip("每日任务尚未开启", 3.3f);
            }
        }
        else
        {
            UIManager.self.showAlertTip("请联网重新登录游戏", 1.5f);
        }
    }

    /// <summary>
    /// Slot positions for the five portraits, 70 units apart, with slot 2 at the centre.
    /// </summary>
    private Vector3[] mPortraitPos = new Vector3[]
    {
        new Vector3(-140, 0, 0),
        new Vector3(-70, 0, 0),
        new Vector3(0, 0, 0),
        new Vector3(70, 0, 0),
        new Vector3(140, 0, 0)
    };

    /// <summary>
    /// Cleared on every OnEnable.
    /// </summary>
    public bool isAllRoleGiftSpecialHandle = false;

    //新年活动按钮的方法
    public void SecondAnniversaryBtn()
    {
        // Starts the 2-second isCanPlay lock only if it is not already running.
        if (isCanPlay)
        {
            StartCoroutine(SetlockPlayBtn());
        }

        int envelopeStatu = PlayerData.self.GetRedEnvelope();
        int newYearActSwitch = PlatformSDKManager.instance.aldeniaSdk.NewYearActSwitch;
        int newYearActVersion = PlatformSDKManager.instance.aldeniaSdk.NewYearActVersion;
        string dataTimes;
        //判断是否所有角色都已解锁
        bool roleAllUnlock = RoleManager.self.IsUnLockAll();


        Debug.Log("SecondAnniversaryBtn------------: " + PlayerData.self.GetRedEnvelope());

        // Without a network connection or with activity version 0 an alert is shown, unless the
        // call came from a game push, in which case the push flag is just cleared.
        if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet || newYearActVersion == 0)
        {
            if (isFromGamePush == true)
            {
                isFromGamePush = false;
            } 
            else
                UIManager.self.showAlertTip("联网重新启动游戏", 3.3f);
        }
        else
        {
            if (isFromGamePush == true)
            {
                isFromGamePush = false;
            }

            DateTime nowtime = DateTime.Now;
            // Keeps only the part of the server date string before the first space, passed with
            // the envelope status, switch, version and all-unlocked flag to the new-year page.
            dataTimes = PlatformSDKManager.instance.aldeniaSdk.datatimes.Split(' ')[0];
            Debug.Log("date------------------:" + dataTimes);
            PlatformSDKManager.instance.aldeniaSdk.showNewYearPage(envelopeStatu, newYearActSwitch, newYearActVersion , dataTimes , roleAllUnlock);
        }

    }

    /// <summary>
    /// Opens the red envelope panel and hides this role screen.
    /// </summary>
    public void RedEnvolopeBtn()
    {
        UIManager.self.ShowPanel(UIManager.self.RedEnvolopePanel, true);
        UIManager.self.ShowPanel(UIManager.self.RoleUI, false);
    }

    /// <summary>
    /// Keeps isCanPlay false for 2 seconds; OnEnable resets it if the panel is hidden before the
    /// wait ends.
    /// </summary>
    IEnumerator SetlockPlayBtn()
    {
        isCanPlay = false;
        yield return new WaitForSeconds(2.0f);
        isCanPlay = true;
    }

    //The bool is used to lock the play button
    public bool isCanPlay = true;

    /// <summary>
    /// Cleared on each SecondAnniversaryBtn call; while it is set, the offline alert is skipped
    /// once.
    /// </summary>
    private bool isFromGamePush = false;

    /// <summary>
    /// On the first call it stores a deadline of now plus hours * 3600 seconds, truncated to whole
    /// seconds by dividing ticks by 10^7. Later calls parse that stored deadline and show the time
    /// left.
    /// </summary>
    public void SetcountDown()
    {
        int delay = hours * 3600;
        DateTime dt;

        //第一次打开的倒计时
        if (PlayerUtils.GetInt("isFirstTimeShowcountdown", 0) == 0)
        {
            PlayerUtils.Save("isFirstTimeShowcountdown", 1);
            DateTime dt1 = DateTime.Now;
            dt = new DateTime((dt1.Ticks / 10000000L + delay) * 10000000L);
            PlayerUtils.Save("firstTimeRecord", dt.ToString());

            countdownstr = (dt - dt1).ToString();
            // Splitting at '.' drops the fraction, so "23:59:59.4000000" becomes "23:59:59".
            countdownstr = countdownstr.Split('.')[0];
        }
        else
        {
            string olddatatime = PlayerUtils.GetString("firstTimeRecord", DateTime.Now.ToString());
            dt = DateTime.Parse(olddatatime);
            countdownstr = (dt - DateTime.Now).ToString();
            countdownstr = countdownstr.Split('.')[0];
        }

        // Once the deadline has passed the text is cleared and any pending Invoke of this method
        // is cancelled.
        if (dt < DateTime.Now)
        {
            countdownstr = "";
            CancelInvoke("SetcountDown");
        }
        countDown.text = countdownstr;
    }

    /// <summary>
    /// Length of the countdown in hours, used only when the first deadline is stored.
    /// </summary>
    int hours = 24;

    /// <summary>
    /// Activity key given to DateManager in OnEnable to decide whether the free-everyday button
    /// shows.
    /// </summary>
    [HideInInspector]
    public string redEnvelopeActivity = "redEnvelopeActivity";

    private bool isShowActPushUI = true;
}
