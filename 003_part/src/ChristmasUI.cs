/*
 * Holds two Christmas panels. The gift panel gives up to three gifts a day: the remaining count is
 * kept in PlayerPrefs and reset whenever the stored day-of-year differs from today. On the last
 * gift, when the SDK's localOrChargeGift flag is set, it can send the player to the reward panel.
 * That panel offers role 9 or pet 9 for purchase. Its success handlers grant fixed rewards and
 * decrease the gift panel's count through its static instance.
 */
using UnityEngine;
using Spine.Unity;
using System;
public class ChristmasGiftPushUI : MonoBehaviour
{
    public static ChristmasGiftPushUI instacne;
    public SkeletonAnimation[] giftAnis;
    public UILabel mHintTextLabel;
    public GameObject[] mFingers;
    public int mLeftTimes = 3;//剩余领取次数
    /// <summary>
    /// Set to true each time a random reward is granted, which marks the reward panel as opened
    /// from this gift panel.
    /// </summary>
    [HideInInspector]
    public bool mIsOpenRewardFromChristmasUI = false;
    /// <summary>
    /// Reward pool entries are strings split on '_'. GetRandomReward rewrites the amount for
    /// entries whose first field is 2, 9 or 10.
    /// </summary>
    private string[] mGift = { "2_1666", "1_2_1", "1_1_1", "1_4_1", "1_3_1", "9_0", "10_0" };
    public void Awake()
    {
        instacne = this;
    }
    /// <summary>
    /// Runs each time the panel is shown. It loads today's remaining count, resetting it to 3 when
    /// the saved day-of-year is not today's, then redraws the hint text and gift animations.
    /// </summary>
    public void OnEnable()
    {
        int today = System.DateTime.Today.DayOfYear;
        int dayCount = PlayerPrefs.GetInt("Christmas_DayCount", 0);
        if (today != dayCount)
        {
            PlayerPrefs.SetInt("ChristmasGiftTimes",3);
            PlayerPrefs.SetInt("Christmas_DayCount", today);
        }
        
        mLeftTimes = PlayerPrefs.GetInt("ChristmasGiftTimes",3);

        RefreshUI();
        RefreshGiftAni(mLeftTimes);
    }
    /// <summary>
    /// 刷新提示文本
    /// </summary>
    public void RefreshUI()
    {
        if (mLeftTimes <= 0)
        {
            mHintTextLabel.text = "明天来领取圣诞节礼物吧！";
        }
        else
        {
            mHintTextLabel.text = "快来领取圣诞礼物吧!";
        }
    }
    /// <summary>
    /// 剩余次数对应的礼包动画刷新
    /// </summary>
    public void RefreshGiftAni(int times)
    {
        RefreshFingers(times);
        // flag is how many animations to freeze, counted from index 0. With 3 animations and times
        // 2, flag is 1: index 0 is reset and stopped, and indexes 1 and 2 play.
        int flag = giftAnis.Length - times;
        if (times > 0)
        {
            for (int i = 0; i < giftAnis.Length; i++)
            {

                if (flag > 0)
                {
                    giftAnis[i].Reset();
                    giftAnis[i].timeScale = 0;
                    flag--;
                }
                else
                {
                    giftAnis[i].Reset();
                    giftAnis[i].timeScale = 1;
                }
            }
        }
        else
        {
            // With no gifts left, all animations are reset and frozen.
            for (int i = 0; i < giftAnis.Length; i++)
            {
                giftAnis[i].Reset();
                giftAnis[i].timeScale = 0;
            }
        }
    }
    /// <summary>
    /// Activates only the finger at index leftTimes-1. For example, 3 left shows mFingers[2], and 0
    /// left shows none.
    /// </summary>
    void RefreshFingers(int leftTimes)
    {
        for (int i = 0; i < mFingers.Length; i++)
        {
            if (leftTimes == i + 1)
            {
                mFingers[i].SetActive(true);
            }
            else
            {
                mFingers[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    public void OnGetGiftButtonClick()
    {
        Debug.Log("mLeftTimes-----------:" + mLeftTimes);
        // A count below zero returns at once, before the page log is sent.
        if (mLeftTimes < 0)
            return;
        SendLogManager.instance.SendPageLog(1, "圣诞树界面", "领取奖励界面", "领取奖励次数");
        // With more than one gift left, a random reward is added to the player's items. The reward
        // panel is shown, and the decreased count is saved to PlayerPrefs.
        if (mLeftTimes > 1)
        {
            JewelManager.instance.rewardInfoStr = GetRandomReward();
            WordConfig.addUserItem(JewelManager.instance.rewardInfoStr);
            mIsOpenRewardFromChristmasUI = true;    
            UIManager.self.ShowPanel(UIManager.self.JewelGetRewardPanelUI, true);
            mLeftTimes--;
            PlayerPrefs.SetInt("ChristmasGiftTimes", mLeftTimes);
        }
        else if (mLeftTimes == 1)
        {


            // With the SDK's localOrChargeGift flag set, the last gift is first used to offer role
            // 9, then pet 9. These paths return without decreasing the count; BuyRoleSuccess or
            // BuyPetSuccess decreases it after a purchase.
            if (PlatformSDKManager.instance.aldeniaSdk.localOrChargeGift)
            {
                if (!RoleManager.self.IsRoleUnlock(9))
                {
                    ChristmasRewardUI.Show();
                    return;
                }
                else if (!PetEggManager.GetInstance().isGotPet(9))
                {
                    ChristmasRewardUI.Show(ChristRewardUIType.PetType);
                    return;
                }
                else
                {
                    // Role 9 is unlocked and pet 9 is owned, so the last gift is a normal random
                    // reward.
                    JewelManager.instance.rewardInfoStr = GetRandomReward();
                    WordConfig.addUserItem(JewelManager.instance.rewardInfoStr);
                    mIsOpenRewardFromChristmasUI = true;
                    UIManager.self.ShowPanel(UIManager.self.JewelGetRewardPanelUI, true);
                    mLeftTimes--;
                    PlayerPrefs.SetInt("ChristmasGiftTimes", mLeftTimes);
                }
            }
            else
            {
                JewelManager.instance.rewardInfoStr = GetRandomReward();
                WordConfig.addUserItem(JewelManager.instance.rewardInfoStr);
                mIsOpenRewardFromChristmasUI = true;
                UIManager.self.ShowPanel(UIManager.self.JewelGetRewardPanelUI, true);
                mLeftTimes--;
                PlayerPrefs.SetInt("ChristmasGiftTimes", mLeftTimes);

            }
        }
        else
        {
            // Zero left: only a log line is written, and the UI is not refreshed.
            Debug.Log("今天礼包已经领完了，明天再来吧！");
            return;
        }
        RefreshUI();
        RefreshGiftAni(mLeftTimes);
    }
    /// <summary>
    /// 从配置表里面随机抽取奖励
    /// </summary>
    /// <returns> 奖励内容</returns>
    private string GetRandomReward()
    {
        int max = mGift.Length;
        // The int overload of Random.Range excludes max, so every pool entry can be picked.
        int index = UnityEngine.Random.Range(0, max);
        string rewardInfo = mGift[index];
        // For example, "9_0" becomes "9_" plus 2 to 4, and "2_1666" becomes "2_" plus 200 to 499.
        // Entries with other type values, such as "1_2_1", are returned unchanged.
        int type = int.Parse(rewardInfo.Split('_')[0]);
        int num;
        if (type == 2)
        {
            num = UnityEngine.Random.Range(200, 500);
            rewardInfo = type + "_" + num;
        }else if (type == 9 || type == 10)
        {
            num = UnityEngine.Random.Range(2, 5);
            rewardInfo = type + "_" + num;
        }
        return rewardInfo;
    }
    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.ChristmasGiftPushPanel, false);
    }
}

/// <summary>
/// Purchase offer for role 9 or pet 9. mType picks which offer is shown and bought, and mPreType
/// picks the UI tag given to the payment manager.
/// </summary>
public class ChristmasRewardUI : MonoBehaviour
{
    public static ChristmasRewardUI instane;
    public bool mIsFromChirstmasUI = false;//是否是从圣诞礼包界面跳转过来的
    private ChristRewardUIType mType = ChristRewardUIType.RoleType;
    private PreChristmasRewardUI mPreType = PreChristmasRewardUI.ChristmasUI;
    public GameObject roleGO;
    public GameObject petGO;
    /// <summary>
    /// Items granted after a purchase, each passed to WordConfig.addUserItem in array order.
    /// </summary>
    private string[] petReward = { "9_10", "10_10", "2_888" };
    private string[] roleReward = { "1_1_3", "1_2_3", "2_888" };
    private int petId = 9;
    public void Awake()
    {
        instane = this;
    }

    /// <summary>
    /// Static entry point. It opens the panel, then sets it up through the instance stored in
    /// Awake, so that instance must already exist.
    /// </summary>
    public static void Show(ChristRewardUIType type = ChristRewardUIType.RoleType, PreChristmasRewardUI Pretyep = PreChristmasRewardUI.ChristmasUI)
    {
        Debug.Log("ChirstmasRewardUI Show");
        UIManager.self.ShowPanel(UIManager.self.ChristmasRewardPanel, true);
        instane.ReFresh(type,Pretyep);
    }
    /// <summary>
    /// Clears the from-gift-panel flag, stores both modes, and toggles the role or pet group to
    /// match.
    /// </summary>
    void ReFresh(ChristRewardUIType type,PreChristmasRewardUI preType)
    {
        mIsFromChirstmasUI = false;
        mType = type;
        mPreType = preType;

        switch (type)
        {
            case ChristRewardUIType.RoleType:
                petGO.SetActive(false);
                roleGO.SetActive(true);
                break;
            case ChristRewardUIType.PetType:
                petGO.SetActive(true);
                roleGO.SetActive(false);
                break;
        }
    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.ChristmasRewardPanel, false);
    }
    /// <summary>
    /// Sets the flag and the payment UI tags before starting the payment. Role purchases use charge
    /// 610. Pet purchases first copy the two '_' fields of the pet egg's price into petBuyType and
    /// petBuyPrice, then use charge 410.
    /// </summary>
    public void OnClickBuyBtn()
    {
        mIsFromChirstmasUI = true;
        SetUITag();
        if (mType == ChristRewardUIType.RoleType)
        {
            PaymentManagerDemo.instance.onPayEquips(610);
        }
        else
        {
            PetEggNode tempPet = PetEggManager.GetInstance().GetPetEgg(petId + "");
            
            PaymentManagerDemo.instance.petBuyType = int.Parse(tempPet.price.Split('_')[0]);
            PaymentManagerDemo.instance.petBuyPrice = int.Parse(tempPet.price.Split('_')[1]);

            PaymentManagerDemo.instance.onPayEquips(410);
        }
    }
    /// <summary>
    /// Grants every roleReward item. If the gift panel is active, it uses up one of its gifts,
    /// saves the count, and refreshes it, then closes this panel.
    /// </summary>
    public void BuyRoleSuccess()
    {
        for (int i = 0; i < roleReward.Length; i++)
        {
            WordConfig.addUserItem(roleReward[i]);
        }

        if (ChristmasGiftPushUI.instacne != null && ChristmasGiftPushUI.instacne.gameObject.activeInHierarchy)
        {
            ChristmasGiftPushUI.instacne.mLeftTimes--;
            PlayerPrefs.SetInt("ChristmasGiftTimes", ChristmasGiftPushUI.instacne.mLeftTimes);
            ChristmasGiftPushUI.instacne.RefreshUI();
            ChristmasGiftPushUI.instacne.RefreshGiftAni(ChristmasGiftPushUI.instacne.mLeftTimes);
        }
        OnClose();
    }
    /// <summary>
    /// Marks pet 9 for display, logs the cost with id 4099 (the string "409" followed by petId),
    /// records the pet egg, grants petReward, and uses up a gift the same way as BuyRoleSuccess.
    /// </summary>
    public void BuyPetSuccess(int price, CostType type = CostType.Coin)
    {
        FairyManager.self.showPetID = petId;
        SetUITag();
        PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(int.Parse("409"+petId), price, type, TrueOrFalse.YES, int.Parse("409" + petId));
        PetEggManager.GetInstance().onGotPetEgg(petId);
        for (int i = 0; i < petReward.Length; i++)
        {
            WordConfig.addUserItem(petReward[i]);
        }
        if (ChristmasGiftPushUI.instacne != null && ChristmasGiftPushUI.instacne.gameObject.activeInHierarchy)
        {
            ChristmasGiftPushUI.instacne.mLeftTimes--;
            PlayerPrefs.SetInt("ChristmasGiftTimes", ChristmasGiftPushUI.instacne.mLeftTimes);
            ChristmasGiftPushUI.instacne.RefreshUI();
            ChristmasGiftPushUI.instacne.RefreshGiftAni(ChristmasGiftPushUI.instacne.mLeftTimes);
        }
        OnClose();
    }
    /// <summary>
    /// 设置购买ui tag的值方便break payment逻辑
    /// </summary>
    private void SetUITag()
    {
        // mPreType decides which tag is written. Both consumeUI and chargeUI receive the same
        // value, and any other mPreType leaves them unchanged.
        if (mPreType == PreChristmasRewardUI.ChristmasUI)
        {
            PaymentManagerDemo.instance.consumeUI = UITag.ChristmasRewardUITag;
            PaymentManagerDemo.instance.chargeUI = UITag.ChristmasRewardUITag;
        }
        else if (mPreType == PreChristmasRewardUI.PetUI)
        {
            PaymentManagerDemo.instance.consumeUI = UITag.PetChristmasRewardUITag;
            PaymentManagerDemo.instance.chargeUI = UITag.PetChristmasRewardUITag;
        }
    }
}
