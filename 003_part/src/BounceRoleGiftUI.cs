using UnityEngine;

public class BounceRoleGiftUI : MonoBehaviour {
    void OnBuy()
    {
        PaymentManagerDemo.instance.onPayEquips(29,false);
    }
    /// <summary>
    /// Passes true, so the panel stays shown when closed.
    /// </summary>
    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, true);
    }
}
