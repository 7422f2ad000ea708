/*
 * Handles coin purchases for shop items. Each public method asks
 * PaymentManagerDemo.instance.costCoin to charge a price, and only when that returns true does it
 * apply the item through the matching game manager. A false result shows the same alert tip for
 * 3.3 seconds. Most prices are written inline, but pets, roles and upgrades index price arrays
 * with ids from the caller or from PetUI, so those ids must lie within the array ranges.
 */
using UnityEngine;

/// <summary>
/// 腾讯TV端支付Demo类
/// </summary>
public class TencentTVPay : MonoBehaviour
{
    public static TencentTVPay self;

    /// <summary>
    /// Indexed by petId - 1, so pet ids run from 1 to 7. For example, petId 3 costs 50000.
    /// </summary>
    public int[] petPrices = { 1000, 30000, 50000, 20000, 5000, 35000, 100000 };//熊二，美熊王，功夫熊大，李小熊，宇航熊，海盗熊，圣诞熊
    
    //角色开启费用
    private int[] rolePrices = { 10000, 60000, 80000, 50000, 70000, 120000, 120000 };

    //升级角色价格
    private int[] upgradeRolePrices = { 8000, 40000, 80000 };
    
    private void Awake()
    {
        // Whichever instance wakes last becomes self, and other scripts reach the purchase methods
        // through it.
        self = this;
    }

    /// <summary>
    /// 购买宠物蛋,2000金币
    /// </summary>
    public void PoundEgg()
    {
        if (PaymentManagerDemo.instance.costCoin(2000))
        {
            SevenDayRewardUI.self.PoundEggSuccess();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    //购买时间礼包6000金币
    public void BuyPackage()
    {
        if (PaymentManagerDemo.instance.costCoin(6000))
        {
            // A single package adds five AddMarch props and two Home props for 6000 coins.
            PropManager.self.AddPropNum(PropType.AddMarch, 5);
            PropManager.self.AddPropNum(PropType.Home, 2);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    //购买开场飞行2000金币
    public void BuyStartFly()
    {
        if (PaymentManagerDemo.instance.costCoin(2000))
        {
            PropManager.self.AddPropNum(PropType.ReLife, 1);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 购买单个安全帽1500金币
    /// </summary>
    public void BuyHelmet()
    {
        if (PaymentManagerDemo.instance.costCoin(1500))
        {
            PropManager.self.AddPropNum(PropType.AddMarch, 1);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 购买单个吸铁石1500金币
    /// </summary>
    public void BuyMagnet()
    {
        if (PaymentManagerDemo.instance.costCoin(1500))
        {
            PropManager.self.AddPropNum(PropType.Home, 1);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 购买单局双倍4000金币
    /// </summary>
    public void BuyPlaytimeDouble()
    {
        if (PaymentManagerDemo.instance.costCoin(4000))
        {
            PropManager.self.AddPropNum(PropType.MorePlayTime, 5);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 购买宠物
    /// </summary>
    public void BuyPet()
    {
        Debug.Log("PetUI.self.petId: " + PetUI.self.petId);
        // The price comes from petPrices at petId - 1. On success, dropEgg receives the same
        // one-based petId.
        if (PaymentManagerDemo.instance.costCoin(petPrices[PetUI.self.petId - 1]))
        {
            PetUI.self.dropEgg(PetUI.self.petId);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 孵蛋加速
    /// </summary>
    public void SpeedUpHatch()
    {
        // The cost is whatever value PetUI holds in needCoinNum at the moment of purchase.
        if (PaymentManagerDemo.instance.costCoin(PetUI.self.needCoinNum))
        {
            PetUI.self.SpeedUpHatchSuccess();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 狗粮小礼包*1
    /// </summary>
    public void PetFoodSmallCharge()
    {
        if (PaymentManagerDemo.instance.costCoin(5000))
        {
            UIManager.self.petFoodShopUI.onBuySuccess();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 狗粮大礼包*5
    /// </summary>
    public void PetFoodBigCharge()
    {
        if (PaymentManagerDemo.instance.costCoin(20000))
        {
            // Both pet food packs call the same onBuySuccess with no argument, so the price paid
            // here, 5000 or 20000, is not passed on.
            UIManager.self.petFoodShopUI.onBuySuccess();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 购买角色
    /// </summary>
    /// <param name="roleId"></param>
    public void BuyRole(int roleId)
    {
        if (PaymentManagerDemo.instance.costCoin(rolePrices[roleId - 1]))
        {
            PlayerData.self.onBuyRoleSuccess(roleId);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 升级角色
    /// </summary>
    /// <param name="curLife"></param>
    public void UpgradeRole(int curLife)
    {
        // Example: curLife 2 charges upgradeRolePrices[0], which is 8000, and then calls
        // levelUp(3).
        if (PaymentManagerDemo.instance.costCoin(upgradeRolePrices[curLife - 2]))
        {
            PlayerData.self.levelUp(curLife + 1);
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 一键满级
    /// </summary>
    public void UpgradeRoleMax()
    {
        if (PaymentManagerDemo.instance.costCoin(100000))
        {
            PlayerData.self.fullSkill();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 保存游戏
    /// </summary>
    public void SaveGame()
    {
        if (PaymentManagerDemo.instance.costCoin(5000))
        {
            PlayerData.self.onSusuivalSuccuss();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

    /// <summary>
    /// 幸运转盘
    /// </summary>
    public void OnLottery()
    {
        if (PaymentManagerDemo.instance.costCoin(1000))
        {
            PlayerData.self.onBuyLotterySuccess();
        }
        else
        {
            UIManager.self.showAlertTip("金币不足！", 3.3f);
        }
    }

}
