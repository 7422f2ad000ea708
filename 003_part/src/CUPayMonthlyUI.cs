/*
 * Runs the monthly card panel. It keeps a purchase flag, an expiry date and one claim mark per day
 * in PlayerPrefs, and turns them into one of three button states. Show opens the panel, then Init
 * reads those keys to choose myType and the sprite name, then ReflashUI applies them, so Init must
 * run first. A button tap either requests item 42 or records today's claim, grants the reward and
 * redraws. PaySuccess stores a purchase the same way. Show uses the static instance, so Awake must
 * already have run.
 */
using ModuleCommLib;
using System;
using UnityEngine;

public class CUPayMonthlyUI : MonoBehaviour
{
    public static CUPayMonthlyUI instance;
    /// <summary>
    /// The numeric values are appended to the sprite name in Init, so 待购买 is 1, 待领取 is 2 and 已领取 is
    /// 3.
    /// </summary>
    public enum PayReceiveType
    {
        待购买 = 1,
        待领取,
        已领取
    }
    public PayReceiveType myType = PayReceiveType.待购买;//显示类型
    private string strReceiveBase = "CUButton";//图片共用资源
    /// <summary>
    /// Init builds this from strReceiveBase and the numeric state, for example "CUButton2" for 待领取,
    /// and ReflashUI assigns it to spReceive.
    /// </summary>
    private string strReceiveTotal;


    public UISprite spPrice;

    public UISprite spReceive;
    /// <summary>
    /// 存时间，是否已买
    /// </summary>
    /// <param name="isBuy"></param>
    public static void SetIsBuy(bool isBuy)
    {
        // Passing true sets the flag and an expiry monthDayCount days from now, so buying again
        // restarts the period from the current moment. Passing false only clears the flag and
        // leaves the stored date untouched.
        if (isBuy)
        {
            PlayerPrefs.SetInt("is_CU_Pay_Monthly_Enable_", 1);
            DateTime timeEnd = DateTime.Now.AddDays(monthDayCount);//以目前的时间来限制，之后均可通过此方法修改时间
            Debug.LogError(timeEnd);
            // The date is written as a culture-formatted short date, so only the day survives and
            // IsDayOut has to parse it back.
            PlayerPrefs.SetString("CU_Pay_Monthly_End_Day_", timeEnd.ToShortDateString());//设置到期时间
        }
        else
        {
            PlayerPrefs.SetInt("is_CU_Pay_Monthly_Enable_", 0);
        }
    }
    public static bool IsAlreadyBuy()
    {
        return PlayerPrefs.GetInt("is_CU_Pay_Monthly_Enable_", 0) == 1;
    }
    /// <summary>
    /// 月卡时间是否过期
    /// </summary>
    /// <returns></returns>
    public bool IsDayOut()
    {
        // The parsed date falls at midnight, so the card counts as expired from the start of that
        // day. Init reaches this only after IsAlreadyBuy is true, and the flag is set to 1 only
        // together with the date, so the key exists here.
        DateTime timeEnd = DateTime.Parse(PlayerPrefs.GetString("CU_Pay_Monthly_End_Day_"));
        return DateTime.Compare(timeEnd, DateTime.Now) <= 0;
    }
    public static int monthDayCount = 30;//月卡天数
    /// <summary>
    /// 今天是否领取
    /// </summary>
    /// <returns></returns>
    public bool IsTodayReceive()
    {
        // The key includes today's short date, so every day gets a fresh key and the claim resets
        // at local midnight without anything being cleared.
        return PlayerPrefs.GetInt("is_CU_Pay_Monthly_Today_Receive_" + DateTime.Now.ToShortDateString(), 0) == 1;
    }
    /// <summary>
    /// 设置当天领取（不会创建json，因为用的是PlayerPref）
    /// </summary>
    public void SetTodayReceive()
    {
        PlayerPrefs.SetInt("is_CU_Pay_Monthly_Today_Receive_" + DateTime.Now.ToShortDateString(), 1);
    }
    /// <summary>
    /// 显示UI
    /// </summary>
    public static void Show()
    {

        UIManager.self.ShowPanel(UIManager.self.CUPayMonthlyUI);
        // Init has to set myType and strReceiveTotal before ReflashUI reads them.
        instance.Init();
        instance.ReflashUI();
    }
    void Awake()
    {
        instance = this;
        Debug.LogError("UI上的logpage没设置");
    }
    private void Init()
    {
        // If not bought, the state is 待购买. If bought and not expired, it is 待领取 or 已领取 depending
        // on today's key. If bought but expired, it falls back to 待购买 and the flag is cleared, so
        // later opens skip the date check.
        if (!IsAlreadyBuy())
        {
            myType = PayReceiveType.待购买;
        }
        else
        {
            if (!IsDayOut())
            {
                if (!IsTodayReceive())
                {
                    myType = PayReceiveType.待领取;
                }
                else
                {
                    myType = PayReceiveType.已领取;
                }
            }
            else
            {
                myType = PayReceiveType.待购买;
                SetIsBuy(false);
            }
        }
        // For example, 已领取 gives "CUButton3".
        strReceiveTotal = strReceiveBase + (int)myType;//取得格式为"CUButtonn"(n为数字)的字符，每种类型对应一个数字
        //按钮有三种状态
        /// 价格（待购买） - 待领取 - 领取完成
        /// 点击-购买 购买后-领取（其他情况无效果）
        /// 领取（其他情况无效果） - 领取完成（无效果）

    }
    public void ReflashUI()
    {
        spReceive.spriteName = strReceiveTotal;
        // The price sprite appears only in the 待购买 state.
        if (myType == PayReceiveType.待购买)//如果是待购买，则显示价格，如果不是，状态显示，需要把价格关掉。
        {
            spPrice.gameObject.SetActive(true);
        }
        else
        {
            spPrice.gameObject.SetActive(false);
        }
    }
    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.CUPayMonthlyUI, false);
    }


    //领取按钮点击后
    public void OnButtonReceive()
    {
        // 待购买 only requests purchase 42 and does not change state here. 已领取 and the default case
        // do nothing, so taps after claiming are ignored.
        switch (myType)
        {
            //购买请求——数据表查询
            case PayReceiveType.待购买:
                //先查月卡数据
                PaymentManagerDemo.instance.onPayEquips(42, false);
                break;
            case PayReceiveType.待领取:
                // Today is marked before Show runs, so the redraw through Init lands on 已领取.
                SetTodayReceive();
                ReceiveItem();
                Show();
                break;
            case PayReceiveType.已领取:
                break;
            default:
                break;
        }
    }
    public void PaySuccess()
    {
        // Today is marked as claimed right after buying, so the panel opens in 已领取 and the claim
        // button does nothing until the next day.
        SetIsBuy(true);
        SetTodayReceive();
        Show();
    }
    void ReceiveItem()
    {
        // Follows buy item 42 to its chargeId, then to the charge item, passes chargeAward to
        // WordConfig.addUserItem, and shows the returned text for 3.3 seconds.
        BuyItem itemPayMoney = PaymentManagerDemo.instance.getBuyItem(42);
        ChargeItem itemAward = PaymentManagerDemo.instance.getChargeItem(itemPayMoney.chargeId);
        string tips1 = WordConfig.addUserItem(itemAward.chargeAward);
        UIManager.self.showAlertTip(tips1, 3.3f);
    }
}
