/*
 * Popup for the role gift pack. Each enable logs a push event, shows one of two price objects
 * based on the build's channel symbol, and sets the buy label depending on whether the SDK uses
 * the validate UI. onRoleGiftClick logs the click, hides the panel and starts payment for charge
 * id 29. Its chargeUI tag depends on isFromRoleUI.
 */
using UnityEngine;
using LitJson;


public class RoleGiftGroup : MonoBehaviour
{

    public static RoleGiftGroup instance;

    /// <summary>
    /// 每个大礼包的描述
    /// </summary>
    public UILabel des;

    /// <summary>
    /// 礼包的折扣标签
    /// </summary>
    public GameObject discountTip;

    /// <summary>
    /// 显示普通价格（30）
    /// </summary>
    public GameObject normalPrice;

    /// <summary>
    /// 显示出指定渠道的资费（30-6=24）
    /// </summary>
    public GameObject xiaomiPrice;

    /// <summary>
    /// 是否是通过人物界面进入的
    /// </summary>
    public bool isFromRoleUI = false;

    /// <summary>
    /// 人物礼包 购买按钮名字
    /// </summary>
    public UILabel m_RoleGiftBuyBtnLabel;

    public void Awake()
    {
        instance = this;
    }

    public void OnEnable()
    {
        // Reset on every enable, so a caller that wants the ChooseRoleUI tag has to set this flag
        // after the panel is enabled.
        isFromRoleUI = false;
        // 监测人物介绍界面弹出的人数和点击购买的人数
        SendLogManager.instance.SendPageLog(1, "主界面", "推送人物大礼包", "礼包推送的次数 ");
        // Only the Channel_SolroRo build shows the channel price object; all others show the
        // normal price.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_SolroRo")
        {
            xiaomiPrice.SetActive(true);
            normalPrice.SetActive(false);
        }
        else
        {
            xiaomiPrice.SetActive(false);
            normalPrice.SetActive(true);
        }

        if (PlatformSDKManager.instance.aldeniaSdk.UseValidateUI())
        {
            m_RoleGiftBuyBtnLabel.text = "30元 立即购买";
        }
        else
        {
            m_RoleGiftBuyBtnLabel.text = "领  取";
        }

    }


    void onRoleGiftClick()
    {
        SendLogManager.instance.SendPageLog(2, "推送人物大礼包", "购买", "礼包推送界面点击购买的人数 ");
        // The panel is hidden before payment starts. The chargeUI tag is then chosen from
        // isFromRoleUI, which is false unless it was set since the last enable.
        OnClose();
        if (isFromRoleUI)
        {
            PaymentManagerDemo.instance.chargeUI = UITag.ChooseRoleUI;
        }
        else
        {
            PaymentManagerDemo.instance.chargeUI = UITag.RoleGiftGroupUI;
        }
        PaymentManagerDemo.instance.onPayEquips(29, false);//人物礼包充值
    }

    public void OnClose()
    {
        Debug.Log("OnClose");
        UIManager.self.ShowPanel(this.gameObject, false);
    }
}
