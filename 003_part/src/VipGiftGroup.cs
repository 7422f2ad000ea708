/*
 * Opens a pushed VIP gift offer. It logs each time it appears, and on click logs, closes itself,
 * tags the charge source and starts payment for item 33. Awake stores the component in the static
 * instance.
 */
using UnityEngine;

public class VipGiftGroup : MonoBehaviour {
    public static VipGiftGroup instance;

    public void Awake()
    {
        instance = this;
    }

	public void OnEnable () {
        SendLogManager.instance.SendPageLog(1, "主界面", "推送黄金VIP", "礼包推送的次数 ");
	}

    void onVipGiftClick()
    {
        // The panel closes before payment starts, and chargeUI is set just before the purchase
        // call.
        SendLogManager.instance.SendPageLog(2, "推送黄金VIP", "购买", "礼包推送界面点击购买的人数 ");
        OnClose();
        PaymentManagerDemo.instance.chargeUI = UITag.VipGiftGroupUI;
		PaymentManagerDemo.instance.onPayEquips(33, false);
    }

	public void OnClose () {
		UIManager.self.ShowPanel (gameObject, false);
	}
}
