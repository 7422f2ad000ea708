/*
 * Implements VIPInterface by forwarding panel, reward, tip, purchase and log requests to
 * UIManager, WordConfig, PaymentManagerDemo, SendLogManager and the platform SDK. Buy tips and
 * prices follow a buy entry to its charge entry in PaymentManagerDemo. The card type reported by
 * the payment SDK decides which VIP entry getVipPrice reads.
 */
using UnityEngine;
using VipSystem;

public class VipImpl : VIPInterface {
    public void closeVIPPurchasePanel(){
        UIManager.self.ShowPanel (UIManager.self.VIPPurchasePanel, false);
    }

    public void closeVIPShowPanel(){
        UIManager.self.ShowPanel (UIManager.self.VIPShowPanel, false);
    }

    public void showVIPPurchasePanel(){
        UIManager.self.ShowPanel (UIManager.self.VIPPurchasePanel, true);
    }

    public string getRewardItem(string itemsWithCount){
        return WordConfig.giveDiscountAward (itemsWithCount);
    }

    public string[] getSpriteNameById(string items){
        return WordConfig.getVipSpritesName (items);
    }

    public void purchaseVIP(int vipLevel, int price, CallBack_Void_B callBack, int type){

        Debug.Log("purChaseVip");
        // vipLevel and price are not passed on; only callBack and type reach
        // PaymentManagerDemo.purchaseVIP.
        PaymentManagerDemo.instance.purchaseVIP (callBack, type);
    }

    public void showTips(string message){
        UIManager.self.showAlertTip (message,3.3f);
    }

    public bool isTelecomChannel()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isNeedSmallBuyTip();
    } 

    public string getVIPBuyTips()
    {
        // Returns the charge entry's confirmDes. A missing buy entry or charge entry falls back to
        // the fixed text below.
        BuyItem item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买VIP);
        if (item != null)
        {
            ChargeItem itemCharge = PaymentManagerDemo.instance.getChargeItem(item.chargeId);
            if (itemCharge != null) return itemCharge.confirmDes;
        }
        return "花费30元即可获得黄金vip";
    }

    /// <summary>
    /// The price of the charge that purchaseVIP starts: the telecom-card entry on a CT card, the
    /// normal VIP entry otherwise.
    /// </summary>
    public float getVipPrice()
    {
        ChargeItemEnum buyId = IsCTCard() ? ChargeItemEnum.购买VIP电信卡 : ChargeItemEnum.购买VIP;
        BuyItem item = PaymentManagerDemo.instance.getBuyItem(buyId);
        ChargeItem itemCharge = PaymentManagerDemo.instance.getChargeItem(item.chargeId);
        return itemCharge.price;
    }

    /// <summary>
    /// Button text after the price: "购买" where the price is shown on the button, "领取" where
    /// the price sits on its own label.
    /// </summary>
    public string GetBuyOrGetText(bool isBuy)
    {
        return isBuy ? "购买" : "领取";
    }

    public void showAlertTips(string info)
    {
        UIManager.self.ShowAlertTipWithPic(info,3);
    }

    public bool isShowRewardConfirm()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isShowRewardConfirm;
    }

    public bool isShowBuyLable()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isShowBuyLable();
    }

    public bool isShowRewardLable()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isShowRewardLable;
    }

    public bool isXiaomiChannel()
    {
        return PlatformSDKManager.instance.aldeniaSdk.IsXiaomi();
    }

    public bool IsCTCard()
    {
        // Logs the payment SDK object before asking it for the card type. getVipPrice picks its
        // entry from this answer.
        Debug.Log(PaymentManagerDemo.instance.paymentSdk);
        return PaymentManagerDemo.instance.paymentSdk.isCTCard();
    }

    public void VipSendPageLog(int type, string pageFrom, string pageTo, string des)
    {
        SendLogManager.instance.SendPageLog(type, pageFrom, pageTo, des);
    }

    public bool UseValidateUI()
    {
        return PlatformSDKManager.instance.aldeniaSdk.UseValidateUI();
    }
}
