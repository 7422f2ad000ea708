/*
 * Shows a gift popup in either free or paid mode. Static Show opens the giftClickUI panel and
 * forwards page settings to the instance registered in Awake. ShowPage stores them, refreshes the
 * widgets and, unless it is the last page, bumps a saved per-page show counter. A buy click on a
 * free page grants a fixed reward, then closes or reopens as the last page with its mode taken
 * from isNextGift. On a paid page it starts a payment, and only a successful result closes the
 * panel.
 */
using UnityEngine;

public class DoubleGiftBoxUI : MonoBehaviour
{
    private const string Name = "DoubleGiftBoxUI";
    public static DoubleGiftBoxUI instance;

    bool mIsLast = false;

    public GameObject btnClose;

    public GameObject rlFreeReward;
    public GameObject rlGiftReward;

    public UILabel labPrice;
    public UILabel labBtn;
    public UILabel labTitle;

    bool isCurrentFree = true;
    GiftPushPageId mPageId = GiftPushPageId.无;
    bool mIsNextGift = false;

    public Vector3 m_LabBtnPosFree;
    public Vector3 m_LabBtnPosCharge;

	void Awake () {
        instance = this;
	}

    /// <summary>
    /// Needs Awake to have set instance before it is called.
    /// </summary>
    public static void Show(GiftPushPageId pageId, bool isNextGift, bool isCurrentFree, bool isLast = false)
    {
        UIManager.self.ShowPanel(UIManager.self.giftClickUI, true);
        instance.ShowPage(pageId, isNextGift, isCurrentFree, isLast);
    }

    /// <summary>
    /// isNextGift true:chargeReward->freeReward  false:freeReward->chargeReward
    /// </summary>
    /// <param name="isNextGift"></param>
    /// <param name="isCurrentFree"></param>
    private void ShowPage(GiftPushPageId pageId, bool isNextGift, bool isCurrentFree, bool isLast)
    {
        mIsLast = isLast;
        mPageId = pageId;
        mIsNextGift = isNextGift;
        this.isCurrentFree = isCurrentFree;
        RefreshPage();
        if (!isLast)
        {
            // The key appends the page id's integer value, so page 3 increments
            // "DoubleGiftBoxManager_3".
            PlayerUtils.Save("DoubleGiftBoxManager_" + (int)pageId, PlayerUtils.GetInt("DoubleGiftBoxManager_" + (int)pageId, 0) + 1);
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    void RefreshPage()
    {
        if (btnClose != null)
        {
            // 只有当前为收费时显示X按钮
            btnClose.SetActive(!isCurrentFree);
        }

        if (rlFreeReward != null)
        {
            rlFreeReward.SetActive(isCurrentFree);
        }

        if (rlGiftReward != null)
        {
            rlGiftReward.SetActive(!isCurrentFree);
        }

        // The price label is shown only on paid pages.
        labPrice.gameObject.SetActive(!isCurrentFree);
        // 免费和收费方式不同
        if (isCurrentFree)
        {
            labBtn.text = "点击领取";
            labTitle.text = "免费礼包";
            labBtn.gameObject.transform.localPosition = m_LabBtnPosFree;
        }
        else
        {
            labBtn.text = "立即购买";
            labTitle.text = "特惠礼包";
            labBtn.gameObject.transform.localPosition = m_LabBtnPosCharge;
        }
    }

    /// <summary>
    /// 当前为免费界面时发放奖励，并关闭界面或切换到下一个界面；当前为收费界面时发起支付
    /// </summary>
    public void OnClickBuy()
    {
        if (isCurrentFree)
        {
            // The same fixed reward string goes to addUserItem and to the tip display.
            string jBbRewardFree = "2_100,1_2_1";
            string str = WordConfig.addUserItem(jBbRewardFree);
            UIManager.self.ShowAlertTipWithPic(jBbRewardFree, 3f);
            if (mIsLast)
            {
                HidePanel();
            }
            else Show(mPageId, false, !mIsNextGift, true);
        }
        else
        {
            PaymentManagerDemo.instance.paymentSdk.startPayment(37, PaymentManagerDemo.instance.onPaymentResult);
        }
    }

    /// <summary>
    /// 购买结果，只有当前界面为收费界面时调用
    /// </summary>
    /// <param name="result"></param>
    public void OnBuyGiftResult(bool result)
    {
        if (result)
        {
            HidePanel();
        }
    }

    private void HidePanel()
    {
        UIManager.self.ShowPanel(UIManager.self.giftClickUI, false);
    }

    public void OnClose()
    {
        // A free page ignores close, matching the X button hidden in RefreshPage.
        if (isCurrentFree)
        {
        }
        else HidePanel();
    }
}
