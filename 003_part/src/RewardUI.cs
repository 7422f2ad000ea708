/*
 * Shows a gift-pack reward panel. The static Show initializes RewardManager, opens the panel
 * through UIManager, and then ShowPage fills it. ShowPage reloads the stored claim counts, picks a
 * display mode and fills the grid with one instantiated prefab per reward item. OnReceive either
 * grants the free pack (id 36) directly or hands the pack id to PaymentManagerDemo, tagged with
 * the calling UI. OnClose clears the grid, runs the stored callback and hides the panel. If the
 * panel was entered from the pet shop, OnClose also reopens the pet panel.
 */
using LitJson;

using System.Collections.Generic;
using UnityEngine;

public class RewardUI : MonoBehaviour
{
    private const string Name = "RewardUI";

    #region 获取次数的key
    //一元礼包的领取次数
    private const string GETYIYUANCOUNT = "GetYiyuanCount";
    //游戏礼包的领取次数
    private const string GETGAMEGIFTCOUNT = "GetGameGiftCount";
    #endregion

    /// <summary>
    /// Assigned in Awake, and Show calls through it, so this component's Awake must have run before
    /// Show is used.
    /// </summary>
    public static RewardUI instance;

    /// <summary>
    /// 放置rewardItem的容器
    /// </summary>
    public UIGrid mGrid;

    /// <summary>
    /// 奖励的预制体
    /// </summary>
    public GameObject rewardItemPre;

    /// <summary>
    /// Each of the eight slots is refilled in ShowPage from FairyManager.getPetVisible, using
    /// indices 0 to 7.
    /// </summary>
    private bool[] isGet = new bool[8];

    public UILabel mConfirmDecLabel;

    public UILabel mMainTitleLabel;

    public UILabel mTitleLabel;

    public UILabel mBuyLable;

    public int getYiyuanCount;

    public int getGameGiftCount;

    //判断是否通过宠物面板进来的，如果通过宠物面板进来确认后还要回到宠物面板
    bool isFromPetShop = false;

    //记录礼包名称 对应itemId
    Dictionary<int, string> titleNames = new Dictionary<int, string>()
    { 
            {36,"免费礼包"},
            {38,"恶魔礼包"},
            {39,"宠物喂养礼包"},
            {40,"豪华喂养礼包"},
            {41,"战斗礼包"},
            {22,"道具礼包"},
            {16,"专属礼包"}
    };


    /// <summary>
    /// 记录奖励物品的名称对应物品id
    /// </summary>
    Dictionary<int, string> spriteNames = new Dictionary<int, string>()
    {
        {2,"201406191623"},
        {3,"201406191621"},
        {31,"pet_fyh"},
        {32,"pet_jxxm"},
        {33,"pet_fyl"},
        {34,"pet_fth"},
        {35,"pet_xts"},
        {36,"pet_xem"},
        {37,"pet_jytm"},
        {38,"pet_rzm"},
        {9,"pingguo"},
        {10,"fengmiguan"},
        {51,"201406191640"},
        {52,"201406191634"},
        {53,"201406191633"},
        {54,"201406231953"}
    };

    /// <summary>
    /// 关闭此界面时的回调函数
    /// </summary>
    private CallBack_Void mCallback;

    /// <summary>
    /// The pack currently displayed, set by RefleshPage and read when building items and when
    /// receiving. Its itemIDs and rewardValues arrays are read in parallel by index.
    /// </summary>
    private RewardItem mItem;
    public ShowUIType mShowType;

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示页面
    /// </summary>
    public static void Show(ShowUIType type, CallBack_Void callback = null)
    {
        // RewardManager is initialized before the page is filled, because RefleshPage reads its
        // reward items from RewardManager.
        RewardManager.Initilize();
        UIManager.self.ShowPanel(UIManager.self.RewardUI, true);
        instance.ShowPage(type, callback);
    }

    /// <summary>
    /// 显示页面的内部方法
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callback"></param>
    void ShowPage(ShowUIType type, CallBack_Void callback)
    {
        //每次显示读一次配置，以防意外覆盖
        //不成功就读初始配置
        isFromPetShop = false;
        getYiyuanCount = PlayerUtils.GetInt(GETYIYUANCOUNT, 0);
        getGameGiftCount = PlayerUtils.GetInt(GETGAMEGIFTCOUNT, 0);
        if (type == ShowUIType.FromPetShop)
        {
            isFromPetShop = true;
            // A pet-shop entry displays the yiyuan pack. Only the isFromPetShop flag remembers the
            // real source, and OnClose reads it.
            mShowType = ShowUIType.FromyiyuanLibao;
        }
        else
        {
            mShowType = type;
        }
        // Replaces any earlier callback. Null is allowed, and OnClose checks for it.
        mCallback = callback;
        RefleshPage();
        for (int i = 0; i < isGet.Length; i++)
        {
            isGet[i] = FairyManager.self.getPetVisible(i);
        }
    }

    /// <summary>
    /// 初始化奖励物品
    /// </summary>
    void InitilizeRewardItem()
    {
        if (mItem.itemIDs.Length > 5)
        {
            mGrid.pivot = UIWidget.Pivot.Center;
        }
        else
        {
            mGrid.pivot = UIWidget.Pivot.TopLeft;
        }
        mGrid.pivot = UIWidget.Pivot.Center;

        // Each itemID must be a key in spriteNames, or the indexer throws KeyNotFoundException.
        // rewardValues needs at least as many entries as itemIDs. Each copy is parented under the
        // grid with zero position and unit scale, and repositionNow then lays them out.
        for (int i = 0; i < mItem.itemIDs.Length; i++)
        {
            GameObject go = Instantiate(rewardItemPre) as GameObject;
            RewardItemPrefab rewardItemPrfab = go.GetComponent<RewardItemPrefab>();
            rewardItemPrfab.Flush(spriteNames[mItem.itemIDs[i]], mItem.rewardValues[i], mItem.itemIDs[i]);
            go.transform.parent = mGrid.transform;
            go.name = "Item" + i;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        mGrid.repositionNow = true;
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    void RefleshPage()
    {
        // Only FromGameRun and FromyiyuanLibao load a new mItem; any other type leaves mItem as it
        // was. titleNames throws if the pack id is not one of its seven keys.
        switch (mShowType)
        {
            case ShowUIType.FromGameRun:
                {
                    mItem = RewardManager.GetRewardItem();

                    mMainTitleLabel.text = titleNames[mItem.id];
                    mTitleLabel.text = "幸运宝箱超值大礼";
                }
                break;
            case ShowUIType.FromyiyuanLibao:
                {
                    mItem = RewardManager.GetYiyuanRewardItem();
                    mMainTitleLabel.text = titleNames[mItem.id];
                    mTitleLabel.text = "超值礼物大放送";
                }
                break;
        }

        // Id 36 is the free pack in titleNames, so its button reads "receive" instead of "buy".
        if (mItem.id == 36)
        {
            mBuyLable.text = "领取";
        }
        else
        {
            mBuyLable.text = "购买";
        }

        mConfirmDecLabel.gameObject.SetActive(true);
        mConfirmDecLabel.text = "购买价格 " + mItem.price + " 元";
        Debug.Log(PlatformSDKManager.instance.aldeniaSdk.isShowRewardConfirm);
        InitilizeRewardItem();
    }

    public void OnReceive()
    {
        switch (mShowType)
        {
            case ShowUIType.FromGameRun:
                // The free pack skips payment: its reward ids are added straight to the user's
                // items, the game-gift count is bumped and the panel closes.
                if (mItem.id == 36)
                {
                    WordConfig.addUserItem(mItem.rewardIDs);
                    instance.ControlGameRewardCount();
                    instance.OnClose();
                }
                else
                {
                    GameRewardReceive();
                }
                break;
            case ShowUIType.FromyiyuanLibao:
                YiyuanReceice();
                break;
        }
    }

    /// <summary>
    /// 游戏礼包
    /// </summary>
    void GameRewardReceive()
    {
        // The pack id is used as the charge id. The chargeUI tag is set before onPayEquips, and
        // that tag (RewardUIGame here, RewardUIYiYuan in YiyuanReceice) is the only difference
        // between the two helpers.
        BuyItem buyItem = PaymentManagerDemo.instance.getBuyItemBuyChargeID(mItem.id);
        PaymentManagerDemo.instance.chargeUI = UITag.RewardUIGame;
        PaymentManagerDemo.instance.onPayEquips(buyItem.id, false);
    }

    /// <summary>
    /// 控制游戏礼包领取次数
    /// </summary>
    /// <remarks>最多记录2次</remarks>
    public void ControlGameRewardCount()
    {
        // The stored value stays in the range 0 to 2. For example, stored 0 saves 1, stored 1
        // becomes 2 and saves 2, and stored 2 becomes 3 but still saves 2.
        int count = PlayerUtils.GetInt(GETGAMEGIFTCOUNT, 0);
        count++;
        if (count > 1)
        {
            PlayerUtils.Save(GETGAMEGIFTCOUNT, 2);
        }
        else
        {
            PlayerUtils.Save(GETGAMEGIFTCOUNT, count);
        }
    }

    void YiyuanReceice()
    {
        BuyItem buyItem = PaymentManagerDemo.instance.getBuyItemBuyChargeID(mItem.id);
        PaymentManagerDemo.instance.chargeUI = UITag.RewardUIYiYuan;
        PaymentManagerDemo.instance.onPayEquips(buyItem.id, false);
    }

    /// <summary>
    /// Unlike the game-gift count, this counter has no cap and grows by one per call.
    /// </summary>
    public void ControlYiyuanRewardCount()
    {
        int count = PlayerUtils.GetInt(GETYIYUANCOUNT, 0);
        count++;
        PlayerUtils.Save(GETYIYUANCOUNT, count);
    }

    /// <summary>
    /// Forwards the payment result code unchanged to PaymentManagerDemo.
    /// </summary>
    void OnPaymentResult(int result)
    {
        PaymentManagerDemo.instance.onPaymentResult(result);
    }

    public void OnClose()
    {
        // Items are cleared before the callback runs. Unity's Destroy takes effect at the end of
        // the frame, so the children still exist during this call.
        DelAllItems();
        if (mCallback != null)
        {
            mCallback();
        }
        UIManager.self.ShowPanel(UIManager.self.RewardUI, false);

        // The pet panel is shown only after this panel is hidden, and only when ShowPage was
        // called with FromPetShop.
        if (isFromPetShop)
        {
            UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
        }
    }

    private void DelAllItems()
    {
        foreach (Transform child in mGrid.transform)
        {
            Destroy(child.gameObject);
        }
        mGrid.repositionNow = true;
    }

}
