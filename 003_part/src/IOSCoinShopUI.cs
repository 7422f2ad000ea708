/*
 * Coin shop panel for the iOS payment flow. While it is open, it hides the pet display if shown
 * and stores its positions in FairyManager.
 */
using UnityEngine;

public class IOSCoinShopUI : MonoBehaviour
{
    public static IOSCoinShopUI self;

    private void Awake()
    {
        self = this;
    }

    private void OnEnable()
    {
        // The pet's current local position and PetModels' target position are stored before
        // hiding, and the pet is hidden only if it was active.
        if (FairyManager.self && FairyManager.self.petParentTrans && FairyManager.self.petParentTrans.gameObject.activeSelf)
        {
            FairyManager.self.pos0 = FairyManager.self.petParentTrans.localPosition;
            FairyManager.self.pos1 = PetModels.self.targetPos;
            FairyManager.self.petParentTrans.gameObject.SetActive(false);
        }
    }

    void onBuyClick(GameObject obj)
    {
        // A button's name is parsed as an integer offset from goldPackage, so a button named "2"
        // requests goldPackage + 2. A non-numeric name makes int.Parse throw.
        IOSPaymentManager.instance.onPayEquips((int)PayType.goldPackage + int.Parse(obj.name + ""));
    }
    
    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);

        // The pet is shown again only when it is hidden and the fairy info panel is still open,
        // and isClose is set first.
        if (!FairyManager.self.petParentTrans.gameObject.activeSelf)
        {
            if (UIManager.self.FairyInfoUI.activeSelf)
            {
                FairyManager.self.isClose = true;
                FairyManager.self.petParentTrans.gameObject.SetActive(true);
            }
        }
    }
}
