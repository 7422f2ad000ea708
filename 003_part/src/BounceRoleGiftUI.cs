/*
 * Buttons for a gift offer: OnBuy starts a payment for equip 29, and OnClose hides the panel.
 */
using UnityEngine;

public class BounceRoleGiftUI : MonoBehaviour {
    void OnBuy()
    {
        PaymentManagerDemo.instance.onPayEquips(29,false);
    }
    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
}
