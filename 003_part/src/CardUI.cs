/*
 * Runs a card-flip reward panel. Show prepares CardManager, opens the panel and resets every card.
 * When the player clicks a card, that card gets a random CardItem and, for a non-VIP card, the
 * other hidden cards are bound to distinct cards. The reveal then animates, the clicked card's
 * reward is granted, and the rest are flipped open without reward. animationCount blocks clicks
 * while any flip is running, and addCount, getItems and showItems track what has been granted and
 * shown. Extra rewards come from a paid collect-all or the VIP reward, and OnClose resets the
 * cards and reports back through the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardUI : MonoBehaviour
{
    const string Name = "CardUI";

    public List<CardItemUI> cards = null;
    /// <summary>
    /// Gates OnClose. It is cleared on each refresh and set again after the first reward or once
    /// every visible card is open.
    /// </summary>
    private bool canBack = true;
    public GameObject rlButton;
    public Vector3 rlButtonSingle = new Vector3(0, 280, 0);
    public Vector3 rlButtonDouble = new Vector3(0, 210, 0);
    public GameObject rlVIP;
    public UISprite spVipRewardLogo;
    public UILabel labVipRewardPrice;
    public UILabel labDiamond;
    public int collectionAllCost = 50;
    public GameObject rlFinger;
    public float timeToDelay = 0.5f;
    public bool showVipAtEnd = false;

    public static CardUI instance;
    private CardType mType;

    /// <summary>
    /// Holds the bindIndex of each card whose reward was granted. It is compared with cards.Count
    /// to decide whether the collect-all button stays visible.
    /// </summary>
    private List<int> getItems = new List<int>();
    /// <summary>
    /// Holds the card ids already shown, so later random draws can exclude them and stay distinct.
    /// </summary>
    private List<int> showItems = new List<int>();
    private bool hasGetVipReward = false;

    public bool hasVip;
    public int vipLevel;
    private CallBack_Void_B mCallback;
    /// <summary>
    /// Counts flips still animating. Clicks are ignored while it is above 0.
    /// </summary>
    private int animationCount = 0;
    /// <summary>
    /// Counts rewards granted. Reaching 10 closes the panel.
    /// </summary>
    private int addCount = 0;
    private Item vipRewardItem;

    [ContextMenu("测试")]
    public void Test()
    {
        RefreshPage();
    }

    void Awake()
    {
        instance = this;
        GameUtil.GameUtil.SaveEnterPage(Name);
    }

    /// <summary>
    /// 显示翻卡界面
    /// </summary>
    /// <param name="callback"></param>
    public static void Show(CallBack_Void_B callback, int depth = -1)
    {
        // CardManager is initialised before the panel opens, so the random draws made by later
        // clicks use fresh state. Depends on instance having been set in Awake.
        CardManager.Initilize();
        UIManager.self.ShowPanel(UIManager.self.CardUIPanel, true);
        instance.ShowPage(callback);
    }

    /// <summary>
    /// 显示
    /// </summary>
    void ShowPage(CallBack_Void_B callback)
    {
        mCallback = callback;
        RefreshPage();
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    void RefreshPage()
    {
        // All per-round state is cleared before the cards are reset, so a reopened panel starts
        // with no rewards, no shown ids and closing disabled.
        addCount = 0;
        animationCount = 0;
        Debug.Log("-----------------------------------------cardType------------------" + CardManager.cardType);
        getItems.Clear();
        showItems.Clear();
        hasGetVipReward = false;
        rlFinger.SetActive(false);
        hasVip = VipManager.instance.getVipLevel() > 0 ? true : false;
        canBack = false;

        if (labDiamond != null)
        {
            labDiamond.text = "x" + collectionAllCost;
        }

        // Set to V1 here, which makes TryShowVip hide the VIP row and place the hidden button at
        // rlButtonSingle.
        mType = CardType.V1;
        TryShowVip();

        int n = cards.Count;
        for (int i = 0; i < n; i++)
        {
            CardItemUI ci = cards[i];
            // bindIndex is the card's position in cards, and that position is what getItems
            // records.
            ci.bindIndex = i;
            if (mType == CardType.V2)
            {
                ci.isVipItem = false;
            }
            ci.Reset();
        }
    }

    /// <summary>
    /// 显示会员信息
    /// </summary>
    void TryShowVip()
    {
        switch (mType)
        {
            case CardType.V1:
                rlVIP.gameObject.SetActive(false);
                rlButton.transform.localPosition = rlButtonSingle;
                rlButton.SetActive(false);
                break;
            case CardType.V2:
                rlVIP.gameObject.SetActive(true);
                rlButton.transform.localPosition = rlButtonDouble;
                rlButton.SetActive(false);

                vipRewardItem = new Item("2", 1000);
                if (vipRewardItem != null)
                {
                    spVipRewardLogo.spriteName = vipRewardItem.spriteName;
                    labVipRewardPrice.text = "x" + vipRewardItem.count;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 用户点击翻卡
    /// </summary>
    /// <param name="card"></param>
    public void OnClickItem(CardItemUI card)
    {
        // Ignores clicks while any flip is still animating, so a second card cannot be drawn
        // mid-reveal.
        if (animationCount > 0)
        {
            return;
        }

        // 随机卡片牌值
        CardItem cItem = CardManager.GetRandomCard();
        card.Bind(cItem);
        if (!showItems.Contains(cItem.id))
        {
            showItems.Add(cItem.id);
        }

        // A VIP card reveals only itself. A normal card also pre-binds every other hidden card so
        // the later flip-open shows distinct values.
        if (!card.isVipItem)
        {
            // 获取其余随机牌值
            List<CardItem> cItems = CardManager.GetRandomCard(cards.Count - showItems.Count, showItems);
            {
                int n = cards.Count;
                int p = 0;
                for (int i = 0; i < n; i++)//cards
                {
                    CardItemUI ci = cards[i];
                    if (ci == card || ci.isShowContent)
                    {
                        continue;
                    }
                    // Assumes the draw returned at least as many cards as there are unrevealed
                    // other cards. For example, with 6 cards and 1 id shown, 5 are requested for
                    // the 5 remaining.
                    CardItem crd = cItems[p++];
                    ci.Bind(crd);
                }
            }
        }

        ShowCard(card, true);
    }

    void ShowCard(CardItemUI card, bool giveReward)
    {
        // The Show callback runs in two phases. On false it reveals the content, and on true it
        // records the id, grants the reward, and flips the other cards before releasing this
        // card's animation count.
        animationCount++;
        card.Show((result) =>
        {
            if (!result)
            {
                card.ShowContent(giveReward);
            }
            else
            {
                if (!showItems.Contains(card.bindCard.id))
                {
                    showItems.Add(card.bindCard.id);
                }

                if (giveReward)
                {
                    card.GiveReward();
                    addCount++;
                    if (!getItems.Contains(card.bindIndex))
                    {
                        getItems.Add(card.bindIndex);
                    }

                    //发会员奖励
                    if (card.isVipItem)
                    {
                        hasGetVipReward = true;
                    }
                    canBack = true;
                    // Ten granted rewards end the round automatically, provided canBack allows
                    // closing.
                    if (addCount >= 10)
                    {
                        OnClose();
                    }
                }

                // After a normal card's reward, every other hidden card flips after timeToDelay.
                // For a player without VIP, VIP cards stay hidden unless showVipAtEnd is set.
                if (!card.isVipItem)
                {
                    // 翻开剩余卡牌展开显示
                    int n = cards.Count;
                    for (int i = 0; i < n; i++)//cards
                    {
                        CardItemUI cardItem = cards[i];
                        if (cardItem != card && !cardItem.isShowContent)
                        {
                            // 经常会员卡，但非会员。不显示
                            if (cardItem.isVipItem && !hasVip && !showVipAtEnd)
                            {
                                continue;
                            }

                            // Each extra flip adds to the count, and the count is released in its
                            // true phase, so clicks stay blocked until all flips finish.
                            animationCount++;
                            cardItem.Show((result2) =>
                            {
                                if (!result2)
                                {
                                    // A VIP card opened for a VIP player who has not yet had the
                                    // VIP reward is rebound to a fresh random card and granted, so
                                    // that player gets one VIP reward.
                                    if (cardItem.isVipItem && hasVip && !hasGetVipReward)// 如果是会员卡，并且第一个点击获得的是会员卡牌 再翻开 则取其它牌值
                                    {
                                        showItems.Remove(cardItem.bindCard.id);
                                        CardItem cItem = CardManager.GetRandomCard();
                                        cardItem.Bind(cItem);

                                        cardItem.GiveReward();
                                        addCount++;
                                        if (!getItems.Contains(cardItem.bindIndex))
                                        {
                                            getItems.Add(cardItem.bindIndex);
                                        }
                                        hasGetVipReward = true;
                                        cardItem.ShowContent(true);
                                        if (addCount >= 10)
                                        {
                                            OnClose();
                                        }
                                    }
                                    else
                                    {
                                        cardItem.ShowContent(false);
                                    }

                                    if (!showItems.Contains(cardItem.bindCard.id))
                                    {
                                        showItems.Add(cardItem.bindCard.id);
                                    }

                                    //判断是否全部翻开
                                    bool flag = true;
                                    {
                                        // All cards count as revealed when each unopened card is a
                                        // VIP card that stays hidden in V1 mode. Then rlButton is
                                        // shown and closing is allowed.
                                        int m = cards.Count;
                                        for (int j = 0; j < m; j++)
                                        {
                                            if (!cards[j].isShowContent)
                                            {
                                                // 会员，但非会员且没显示
                                                if (!(mType == CardType.V1 && cards[j].isVipItem && !hasVip && !showVipAtEnd))
                                                {
                                                    flag = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (flag)
                                    {
                                        rlButton.SetActive(true);
                                        canBack = true;
                                    }
                                    // rlButton is hidden again when every card's reward has
                                    // already been granted.
                                    if (getItems.Count == cards.Count)
                                    {
                                        rlButton.SetActive(false);
                                    }

                                }
                                else
                                {
                                    animationCount--;
                                }
                            }, timeToDelay);
                        }
                    }
                }

                animationCount--;
            }
        });
    }

    /// <summary>
    /// 购买会员
    /// </summary>
    public void OnVIP()
    {
        // The cost log is sent before the VIP branch. A VIP player has the reward item granted
        // directly as an "id_count" string, and the VIP row is then hidden.
        PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(int.Parse(vipRewardItem.id), vipRewardItem.count, CostType.None, 0, 0);
        if (hasVip)
        {
            if (vipRewardItem != null)
            {
                string itemStr = vipRewardItem.id + "_" + vipRewardItem.count;
                WordConfig.addUserItem(itemStr);
                UIManager.self.showAlertTip("获取 "+ vipRewardItem.name+" x "  + vipRewardItem.count, 3.3f);
                addCount++;
            }
            else
            {
                UIManager.self.showAlertTip("获取 1000 金币", 3.3f);
            }

            rlVIP.SetActive(false);
        }
        else
        {
            // A player without VIP is sent to the purchase panel instead.
            NoticeBuyVip(onBuyVipResult);
        }
    }

    /// <summary>
    /// 提示购买会员
    /// </summary>
    /// <param name="callback"></param>
    void NoticeBuyVip(CallBack_Void_BII callback)
    {
        VipManager.instance.vipImpl.showVIPPurchasePanel();
    }

    /// <summary>
    /// 普通会员购买结果
    /// </summary>
    /// <param name="result"></param>
    /// <param name="param1"></param>
    /// <param name="parma2"></param>
    void onBuyVipResult(bool result, int param1, int parma2)
    {
        if (result)
        {
            OnVIP();
        }
    }

    /// <summary>
    /// 收集所有卡牌
    /// </summary>
    public void CollectionAll()
    {
        // Starts a purchase through the payment manager. The cards themselves are granted in
        // OnBuyCollectionAllSuccess.
        PaymentManagerDemo.instance.onPayEquips(910, false);
    }

    /// <summary>
    /// 一键收集购买成功
    /// </summary>
    public void OnBuyCollectionAllSuccess()
    {
        int n = cards.Count;
        string str = "";
        List<Item> resultItemList = new List<Item>();
        for (int i = 0; i < n; i++)//cards
        {
            CardItemUI card = cards[i];
            // Only cards not yet granted are collected. VIP cards are skipped for a player without
            // VIP.
            if (!getItems.Contains(card.bindIndex))
            {
                if (card.isVipItem && !hasVip)//非会员
                {
                    continue;
                }

                Item item = card.bindItem;
                card.GiveReward(false);
                card.ShowContent(true);

                addCount++;

                resultItemList.Add(item);
                // Builds a comma-separated list. For example, items a×3 and b×1 give "a_3,b_1,"
                // before the trailing comma is trimmed.
                str += item.id + "_" + item.count + ",";
            }
        }

        if (resultItemList.Count > 0)
        {
            if (str != "")
            {
                //切掉最后一个字符
                if (str[str.Length - 1] == ',')
                {
                    str = str.Substring(0, str.Length - 1);
                }
                UIManager.self.ShowAlertTipWithPic(str, 3f);
            }
        }
        rlButton.SetActive(false);
    }

    /// <summary>
    /// 购买结果
    /// </summary>
    /// <param name="reuslt"></param>
    void OnBuyResult(bool reuslt, int param1, int param2)
    {
        if (reuslt)
        {
            // On success this calls CollectionAll, which starts another purchase.
            CollectionAll();
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        // Closing does nothing until canBack has been set by a reward or a full reveal.
        if (!canBack)
        {
            return;
        }

        int n = cards.Count;
        for (int i = 0; i < n; i++)
        {
            CardItemUI card = cards[i];
            card.Reset();
        }
        // The callback always receives true before the panel is hidden.
        if (mCallback != null)
        {
            mCallback(true);
        }
        UIManager.self.ShowPanel(UIManager.self.CardUIPanel, false);
    }
}
