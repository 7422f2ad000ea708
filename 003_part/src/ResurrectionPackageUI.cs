/*
 * Offer panel shown around resurrection. Buying pays charge item 17 and hides the panel, while
 * cancelling clears the pending award flag and reports item 501 as not bought before closing.
 */
using UnityEngine;

public class ResurrectionPackageUI : MonoBehaviour
{
    private void onBuyClick()
    {
        PaymentManagerDemo.instance.onPayEquips(17, true);
        UIManager.self.ShowPanel(UIManager.self.ResurrectionPackageUI, false);
    }
    private void OnCancel()
    {
        PaymentManagerDemo.instance.isGiveAward = false;
        PaymentManagerDemo.instance.onPayEquips(501, false);
        OnClose();
    }
    private void OnClose()
    {
        PaymentManagerDemo.instance.isGiveAward = false;
        UIManager.self.ShowPanel(gameObject, false);
    }
}
