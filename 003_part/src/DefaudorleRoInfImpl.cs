/*
 * Implements the DorleRo.DorleRoInf interface on top of the game's own managers. Each item is
 * addressed by one integer whose first decimal digit picks a category and whose remaining digits
 * pick an entry in it. GetPlayerItemInfo reads counts, levels, names and sprite names from
 * PlayerData, PropManager, RoleManager, PetEggManager and ItemDropMgr. ChangePlayerItemCount first
 * calls GetPlayerItemInfo to check the balance, then writes the change back to the same managers.
 * The class also shows and hides UI panels, forwards item-count events through
 * GameEventDispatcher, and starts payments whose results go to PaymentManagerDemo before the
 * caller's callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DefaudorleRoInfImpl : DorleRo.DorleRoInf
{
    /// <summary>
    /// Maps each caller's delegate to the wrapper actually given to GameEventDispatcher, so
    /// unregistering can pass that same wrapper instance.
    /// </summary>
    private Dictionary<Action<int>, OnGameEvent> evtCache = new Dictionary<Action<int>, OnGameEvent>();

    /// <summary>
    /// Takes only the first decimal digit: 1003 gives 1 and 31 gives 3. A negative id leaves "-"
    /// for int.Parse, which throws.
    /// </summary>
    private int GetItemType(int id)
    {
        string text = id.ToString().Substring(0, 1);
        return int.Parse(text);
    }

    /// <summary>
    /// Drops the first digit and parses the rest, so 1003 gives 3. A one-digit id has nothing left
    /// and yields 0, so 2 gives 0.
    /// </summary>
    private int GetItemId(int id)
    {
        string text = id.ToString();
        text = text.Length > 1 ? text.Substring(1) : "0";
        return int.Parse(text);
    }

    /// <summary>
    /// Returns false without changing anything when a decrease exceeds the current count, for
    /// example a count of 3 with changeCount -5. Otherwise it returns true, even for a category
    /// that no case handles. Categories 4, 5, 6, 7, 8 and 11 grant or unlock the entry and ignore
    /// changeCount.
    /// </summary>
    public bool ChangePlayerItemCount(int itemId, int changeCount)
    {
        int type = GetItemType(itemId);
        int id = GetItemId(itemId);
        // Reads the current count through the same lookup, so the balance check uses the same
        // category rules as the read path.
        DorleRo.LTPlayerItemInfo info = GetPlayerItemInfo(itemId);
        if (changeCount <= 0 && info.Count < -changeCount)
        {
            return false;
        }

        switch (type)
        {
            case 1:
                if (id == 1)
                {
                    PropManager.self.AddPropNum(PropType.Helmet, changeCount);
                }
                else if (id == 2)
                {
                    PropManager.self.AddPropNum(PropType.Magnet, changeCount);
                }
                else if (id == 3)
                {
                    PropManager.self.AddPropNum(PropType.StartFly, changeCount);
                }
                else if (id == 4)
                {
                    PropManager.self.AddPropNum(PropType.DoubleCoin, changeCount);
                }
                break;
            case 2:
                PlayerData.Coin += changeCount;
                break;
            case 3:
                PlayerData.Diamond += changeCount;
                break;
            case 4:
                PlayerData.self.onBuyRoleSuccess(id);
                break;
            case 5:
                PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                break;
            case 6:
                RoleManager.self.UpCurLife(id);
                break;
            case 7:
                // Pet entries are one-based in the item id, but FairyManager expects a zero-based
                // index.
                FairyManager.self.unLockPet(id - 1);
                break;
            case 8:
                PetEggManager.GetInstance().onGotPetEgg(id);
                break;
            case 9:
                ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + changeCount);
                break;
            case 10:
                ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + changeCount);
                break;
            case 11:
                PaymentManagerDemo.instance.purChaseVipSuccess(true);
                break;
            case 14:
                PlayerData.self.AddRedEnvelope(changeCount);
                break;
            case 19:
                PlayerData.self.AddItem(ItemType.Watermelon, changeCount);
                break;
            case 20:
                PlayerData.self.AddItem(ItemType.Peach, changeCount);
                break;
        }
        return true;
    }

    /// <summary>
    /// Fills in name, Count and Level for the category. Categories without a case keep count 0,
    /// level 0 and an empty name. Categories 5 and 11 report only a level and a name, with count 0.
    /// </summary>
    public DorleRo.LTPlayerItemInfo GetPlayerItemInfo(int itemId)
    {
        int type = GetItemType(itemId);
        int id = GetItemId(itemId);
        DorleRo.LTPlayerItemInfo info = new DorleRo.LTPlayerItemInfo();
        info.itemId = itemId;
        int count = 0;
        int level = 0;
        string name = "";

        switch (type)
        {
            case 1:
                if (id == 1)
                {
                    count = PropManager.self.GetPropNum(PropType.Helmet);
                    level = 1;
                    name = "安全帽";
                }
                else if (id == 2)
                {
                    count = PropManager.self.GetPropNum(PropType.Magnet);
                    level = 1;
                    name = "吸铁石";
                }
                else if (id == 3)
                {
                    count = PropManager.self.GetPropNum(PropType.StartFly);
                    level = 1;
                    name = "开场飞行";
                }
                else if (id == 4)
                {
                    count = PropManager.self.GetPropNum(PropType.DoubleCoin);
                    level = 1;
                    name = "双倍金币";
                }
                break;
            case 2:
                count = PlayerData.Coin;
                level = 1;
                name = "金币";
                break;
            case 3:
                count = PlayerData.Diamond;
                level = 1;
                name = "钻石";
                break;
            case 4:
            case 6:
                // Roles use one-based ids as indexes into zero-based arrays, so the id must be at
                // least 1.
                level = RoleManager.self.CurLifes[id - 1];
                name = RoleManager.self.roleConfigs[id - 1].name;
                break;
            case 5:
                level = 1;
                name = "免费完整版游戏";
                break;
            case 7:
            case 8:
                PetEggNode egg = PetEggManager.GetInstance().GetPetEgg(id.ToString());
                // The checks run from the most advanced egg stage down to the least, so the
                // highest stage reached sets the count. Fully hatched gives 4, first hatch 3,
                // hatching 2, collected 1, and none of these 0.
                if (egg.is2Hatched == 1)
                {
                    count = 4;
                    level = egg.level;
                }
                else if (egg.is1Hatched == 1)
                {
                    count = 3;
                    level = 1;
                }
                else if (egg.is1Hatching == 1)
                {
                    count = 2;
                    level = 1;
                }
                else if (egg.isCollected == 1)
                {
                    count = 1;
                    level = 1;
                }
                else
                {
                    count = 0;
                    level = 0;
                }
                name = egg.name;
                break;
            case 9:
                count = ItemDropMgr.GetFoodApple();
                level = 1;
                name = "苹果";
                break;
            case 10:
                count = ItemDropMgr.GetFoodHoney();
                level = 1;
                name = "蜂蜜";
                break;
            case 11:
                level = 1;
                name = "黄金VIP特权";
                break;
            case 14:
                count = PlayerData.self.GetRedEnvelope();
                level = 1;
                name = "红包";
                break;
            case 19:
                count = PropManager.self.GetPropNum(ItemType.Watermelon);
                level = 1;
                name = "西瓜";
                break;
            case 20:
                count = PropManager.self.GetPropNum(ItemType.Peach);
                level = 1;
                name = "桃子";
                break;
        }

        info.name = name;
        info.Count = count;
        info.Level = level;
        info.tag = "";
        // A one-digit item id has entry 0, so the sprite lookup uses the type in its place. Item 2
        // looks up sprite (2, 2).
        id = id <= 0 ? type : id;
        info.spriteName = WordConfig.GetItemSpriteName(type, id);
        info.description = "";
        return info;
    }

    public void HidePanel(string name, bool isDestroy)
    {
        // Searches the whole scene by name, then under the name Unity gives instantiated prefabs.
        GameObject panel = GameObject.Find(name);
        if (panel == null)
        {
            panel = GameObject.Find(name + "(Clone)");
        }
        if (panel != null)
        {
            UIManager.self.ShowPanel(panel, false);
        }
    }

    public void RegisterItemCountChangedEvent(Action<int> evt)
    {
        // Assigning by key rather than with Add means a second registration of the same delegate
        // replaces the cached wrapper instead of throwing.
        evtCache[evt] = (sender, e) =>
        {
            if (evt != null)
            {
                // Assumes every event sent under this tag is an ItemCountChangedEvent. The cast
                // throws for any other event type.
                evt(((ItemCountChangedEvent)e).itemId);
            }
        };
        GameEventDispatcher.addListener(ItemCountChangedEvent.TAG, evtCache[evt]);
    }

    public void UnRegisterItemCountChangedEvent(Action<int> evt)
    {
        if (evtCache.ContainsKey(evt))
        {
            GameEventDispatcher.removeListener(ItemCountChangedEvent.TAG, evtCache[evt]);
        }
    }

    public void ShowAlertTip(string tip)
    {
        UIManager.self.showAlertTip(tip, 3.3f);
    }

    public void ShowPanel(string name)
    {
        // Unlike HidePanel, this searches only below the UI root that GetUIRoot returns, not the
        // whole scene.
        Transform panel = GetUIRoot().Find(name);
        if (panel == null)
        {
            panel = GetUIRoot().Find(name + "(Clone)");
        }
        if (panel != null)
        {
            UIManager.self.ShowPanel(panel.gameObject, true);
        }
    }

    /// <summary>
    /// Item id 2 is coins. Any other id is treated as diamonds and picks a charge tier by amount.
    /// For example, 50 diamonds falls in the tier up to 70, which gives charge 17, and 6000 coins
    /// gives charge 32. Payment starts only after the lack-resource panel calls back, not when this
    /// method is called.
    /// </summary>
    public void StartBuyCoinOrDiamond(int itemId, int itemCount, Action<bool> onPayResult, GameObject obj)
    {
        int lackType = -1;
        int chargeId = 0;
        if (itemId == 2)
        {
            if (itemCount <= 5000)
            {
                chargeId = 26;
            }
            else
            {
                chargeId = 32;
            }
            lackType = 2;
        }
        else
        {
            if (itemCount <= 20)
            {
                chargeId = 15;
            }
            else if (itemCount <= 70)
            {
                chargeId = 17;
            }
            else if (itemCount <= 140)
            {
                chargeId = 18;
            }
            else
            {
                chargeId = 19;
            }
            lackType = 1;
        }

        UIManager.self.lackCoinDiamond.Show("", chargeId, new CallBack_Void_S((string data) =>
        {
            PaymentManagerDemo.instance.paymentSdk.startPayment(chargeId, new PaymentSDK.CallBackFunc((int result) =>
            {
                HandlePayResult(result, onPayResult);
            }));
        }), BuyType.None, lackType);
    }

    public void StartBuyCharge(int chargeId, Action<bool> onPayResult, GameObject obj)
    {
        PaymentManagerDemo.instance.paymentSdk.startPayment(chargeId, new PaymentSDK.CallBackFunc((int result) =>
        {
            HandlePayResult(result, onPayResult);
        }));
    }

    private static void HandlePayResult(int result, Action<bool> onPayResult)
    {
        // The payment manager sees the raw result before the caller does. The caller's callback
        // gets success only when the result is exactly 1.
        PaymentManagerDemo.instance.onPaymentResult(result);
        if (onPayResult != null)
        {
            onPayResult(result == 1);
        }
    }

    public int GetChargeIdBuyTimes(int chargeId)
    {
        int times = PaymentManagerDemo.GetPaySuccessTimes(chargeId);
        Debug.LogError(chargeId + "==>" + times);
        return times;
    }

    public Transform GetUIRoot()
    {
        // Expects an object named "UI Root (2D)" whose first child has a child of its own. If
        // either is missing, this throws instead of returning null.
        return GameObject.Find("UI Root (2D)").transform.GetChild(0).GetChild(0);
    }

    public UIAtlas GetItemAtlas()
    {
        return MainUI.self.mainAtlas;
    }

    public float GetTodayPayment()
    {
        return PaymentManagerDemo.instance.paymentSdk.DayCharge;
    }

    public float GetTotalPayment()
    {
        return PaymentManagerDemo.instance.paymentSdk.TotalPrice;
    }
}
