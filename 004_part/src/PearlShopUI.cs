/*
 * Shows the pearl balance and two purchase offers, BUY_650 and BUY_651, whose counts and prices
 * are read from jewelImpl each time the shop is enabled. Awake stores the component in the static
 * instance. The buy buttons tag the charge as coming from the shop before requesting the purchase,
 * and closing refreshes JewelUI before the shop is closed.
 */
using UnityEngine;

public class PearlShopUI : MonoBehaviour
{

    public static PearlShopUI instance;
    public UILabel pearlCount;

    public UILabel smallPrice;
    public UILabel smallCount;
    public UILabel bigPrice;
    public UILabel bigCount;


    public void Awake()
    {
        instance = this;
    }

    public void OnEnable()
    {

        smallCount.text = "x" + JewelManager.instance.jewelImpl.GetBuyCount((int)JewelConst.BUY_650);
        bigCount.text = "x" + JewelManager.instance.jewelImpl.GetBuyCount((int)JewelConst.BUY_651);

        smallPrice.text = JewelManager.instance.jewelImpl.GetBuyPrice((int)JewelConst.BUY_650) + " 元";
        bigPrice.text = JewelManager.instance.jewelImpl.GetBuyPrice((int)JewelConst.BUY_651) + " 元";

        // Clears isFromResultUI whenever the shop opens.
        JewelManager.instance.isFromResultUI = false;

        Refresh();


    }

    public void Refresh()
    {

        // Pearls are read with the fixed ID "0000", not the current ActivityID used for fragments.
        pearlCount.text = JewelManager.instance.GetJewelValue(JewelType.PEARL, "0000").ToString();
    }

    public void OnClose()
    {
        JewelUI.instance.Refresh();
        JewelManager.instance.jewelImpl.ClosePearlShopUI();
    }

    public void OnBuySmallItem()
    {


        JewelManager.instance.jewelImpl.SetChargeUITag((int)UITagJewel.JewelShopUITag);
        JewelManager.instance.jewelImpl.BuyPearlWithMoney((int)JewelConst.BUY_650);

        Debug.Log("------------OnBuySmallItem()-----------------");
    }

    public void OnBuyBigItem()
    {

        JewelManager.instance.jewelImpl.SetChargeUITag((int)UITagJewel.JewelShopUITag);
        JewelManager.instance.jewelImpl.BuyPearlWithMoney((int)JewelConst.BUY_651);

        Debug.Log("------------OnBuyBigItem()-----------------");
    }
}
