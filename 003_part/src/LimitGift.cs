/*
 * Shows a limited-offer gift with a remaining-stock counter kept in PlayerUtils, which shrinks by
 * random amounts for the minutes that passed while the panel was closed. OnEnable loads the count
 * and the stored open time and calls SetCount; OnDisable saves the close time and count for the
 * next open. The buy button pays through PaymentManagerDemo, tagged with the screen from GetUIPos.
 */
using UnityEngine;
using System;

public class LimitGift : MonoBehaviour
{
    public static LimitGift instance = null;

    public UILabel countDown = null;
    public UILabel sales = null;

    private int count = 1964;
    private bool isFirstTime = false;

    private string timeStr;

    public void Awake()
    {
        instance = this;
    }

    public void OnEnable()
    {
        PlatformSDKManager.instance.aldeniaSdk.showSmallAmountGiftCount -= 1;
        //取时间
        count = PlayerUtils.GetInt("LimitGoodCount", count);
        timeStr = PlayerUtils.GetString("OpenLimitTime", "");
        if (timeStr == "")
        {
            isFirstTime = true;
        }
        // The open time is overwritten on each enable and read back into timeStr, which SetCount
        // uses as the current time.
        PlayerUtils.Save("OpenLimitTime", DateTime.Now.ToString());
        
        timeStr = PlayerUtils.GetString("OpenLimitTime", "");
        
        SetCount();
        sales.text = "剩余： " + count;
    }

    public void OnDisable()
    {
        isFirstTime = false;
        PlayerUtils.Save("OutLimitTime", DateTime.Now.ToString());
        PlayerUtils.Save("LimitGoodCount", count);
    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
    }

    public void OnClickBuyButton()
    {
        SendLogManager.instance.SendPageLog(2, "特惠礼包界面", "购买按钮", "点击购买特惠礼包的人数");
        PaymentManagerDemo.instance.chargeUI = GetUIPos(PlatformSDKManager.instance.aldeniaSdk.smallGiftPos);
		PaymentManagerDemo.instance.onPayEquips( 37, false );
    }

    public void OnPaymentResult(int result)
    {
        PaymentManagerDemo.instance.onPaymentResult(result);
    }

    private UITag GetUIPos(int pos)
    {
        switch (pos)
        {
            case 1: return UITag.MainUITag;
            case 2: return UITag.ChooseRoleUI;
            case 4: return UITag.ScoreCountUITag;
            case 5: return UITag.ResurrectionUITag;
            default: return UITag.None;
        }
    }
    
    public void SetCount()
    {
 
        if (isFirstTime)
        {
            count = 1964;
        }
        else
        {
            DateTime nowTime = DateTime.Parse(timeStr);
            DateTime lastTime = DateTime.Parse(PlayerUtils.GetString("OutLimitTime", ""));
            TimeSpan ts = nowTime.Subtract(lastTime);
            // TimeSpan.Minutes is only the minutes component, so a gap of 1 hour 5 minutes gives 5
            // steps.
            int times = ts.Minutes;
            for (int i = 0; i < times; i++)
            {
                if (count < 3)
                {
                    return;
                }
                // The integer Range excludes its maximum, so at 1964 each step subtracts 1 to 18.
                count -= UnityEngine.Random.Range(1, count / 100);
            }
        }
    }
}
