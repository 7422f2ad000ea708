/*
 * Confirmation dialog: OnSure opens the iOS coin shop panel, then closes this dialog.
 */
using UnityEngine;

public class CoinShopConfirmUI : MonoBehaviour
{
    void OnClose()
    {
        UIManager.self.ShowPanel(this.gameObject,false);
    }
 
    void OnSure()
    {
        UIManager.self.ShowPanel(UIManager.self.IOSCoinShopUI, true);
        this.OnClose();
    }
}
