/*
 * Mirrors the coin and diamond totals every frame, and sends both buy buttons to the same charge
 * page.
 */
using UnityEngine;

public class BuyCoinPanel : MonoBehaviour {
    public UILabel coin;
    public UILabel diamond;
    void Update()
    {
        coin.text = PlayerData.Coin.ToString();
        diamond.text = PlayerData.Diamond.ToString();
    }
    void BuyCoin()
    { 
        PlayerData.self.openChargePage();
    }
    void BuyDiamond()
    { 
        PlayerData.self.openChargePage();
    }
}
