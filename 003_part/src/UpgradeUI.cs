/*
 * Shows the current role's upgrade level and buys the next level or the full level. Update reads
 * RoleManager's CurLifes and MaxLifes for roleId every frame to set stars, bonus labels and price.
 * The next upgrade is buy item 21 plus the current level, and the one-step full upgrade is item
 * 21. OnUpgrade and OnUpgradeMax send purchases either to TencentTVPay or to PaymentManagerDemo,
 * chosen by scriptDefineSymbol.
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour {
    public UILabel price;
    public GameObject priceBack;
	public UISprite stars;
	public UISprite curLife;
	public UILabel addLabel;
	public UILabel add1Label;
	
	public UISprite nextstars;
	public UISprite nextcurLife;
	public UILabel nextaddLabel;
	public UILabel nextadd1Label;

	public UISprite priceIcon;

	public GameObject upButtons;
	public GameObject maxSprite;

	public UILabel buyPriceTip1;
	public UILabel buyPriceTip2;
    public UILabel buyPriceTip3;
    public float fullLevelPrice;

    public UILabel MaxButtonLabel;

    public UILabel upgradeLabel;
    public UILabel nextLevelLabel;

    private void Start()
    {
        // On this channel the price, its backing and its icon stay hidden for the panel's
        // lifetime.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
        {
            price.gameObject.SetActive(false);
            priceBack.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Caches the charge price of item 21, the full-level purchase, which Update shows in
    /// buyPriceTip3 with a yuan suffix.
    /// </summary>
    void OnEnable () {
        BuyItem itemInfo = PaymentManagerDemo.instance.getBuyItem(21);
        ChargeItem chargeInfo = PaymentManagerDemo.instance.getChargeItem(itemInfo.chargeId);
        fullLevelPrice = chargeInfo.price;
	}

	/// <summary>
	/// Indexed by level minus one, so levels 1 to 5 are the valid range. At level 3, fill is 3/5 =
	/// 0.6 and the current label is "10%".
	/// </summary>
	string[] labelstrs=new string[]{"无", "无", "10%", "30%", "100%"};
	int[] prices=new int[]{0, 5, 3, 50, 80};

	void Update () {
		stars.fillAmount=RoleManager.self.CurLifes[RoleManager.self.roleId] / 5f;
		curLife.fillAmount=RoleManager.self.CurLifes[RoleManager.self.roleId] / 5f;

		addLabel.text=labelstrs[RoleManager.self.CurLifes[RoleManager.self.roleId] - 1];
		add1Label.text=labelstrs[RoleManager.self.CurLifes[RoleManager.self.roleId] - 1];

		buyPriceTip1.gameObject.SetActive (false);
		buyPriceTip2.gameObject.SetActive (false);
		// Below max, the next-level labels use index CurLife, the entry one step above the current
		// one. At level 3 that gives "30%".
		if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId]) {
			nextaddLabel.text = labelstrs [RoleManager.self.CurLifes[RoleManager.self.roleId]];
			nextadd1Label.text = labelstrs [RoleManager.self.CurLifes[RoleManager.self.roleId]];

			upButtons.SetActive (true);
			maxSprite.SetActive (false);
			// The item for the next step is 21 + level, so a role at level 2 buys item 23.
			BuyItem itemInfo = PaymentManagerDemo.instance.getBuyItem (21 + RoleManager.self.CurLifes[RoleManager.self.roleId]);
			BuyCostType costType1 = itemInfo.getCostType1 ();
			BuyCostType costType2 = itemInfo.getCostType2 ();
            buyPriceTip3.text = fullLevelPrice + "元";
            if (PlatformSDKManager.instance.aldeniaSdk.IsUnicomChannel())
            {
                MaxButtonLabel.text = "购买一键满级";
            }
            if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
            {
                MaxButtonLabel.text = "一键满级";
                buyPriceTip2.gameObject.SetActive(true);
                buyPriceTip3.gameObject.SetActive(false);
            }

            // Role 0 at level 1 shows a price of 0, matching the free upgrade in OnUpgrade.
            if (RoleManager.self.roleId == 0 && RoleManager.self.CurLifes[RoleManager.self.roleId] == 1)
            {
                price.text = "0";
            }
            else
            {
                if (RoleManager.self.CurLifes[RoleManager.self.roleId] == 2)
                {
                    // At level 2, a coin cost type shows the price with a yuan suffix and hides
                    // the diamond icon.
                    if (costType1 == BuyCostType.BuyCostType_Coin)
                    {
                        price.text = itemInfo.getPrice1()+"元";
                        priceIcon.gameObject.SetActive(false);
                        if (PlatformSDKManager.instance.aldeniaSdk.IsUnicomChannel())
                        {
                            upgradeLabel.text = "购买升级";
                        }
                    }
                    else
                        price.text = itemInfo.getPrice1().ToString();
                }
                else
                {
                    price.text = itemInfo.getPrice1().ToString();
                    if (PlatformSDKManager.instance.scriptDefineSymbol != "Channel_TencentTV")
                        priceIcon.gameObject.SetActive(true);
                    // The tip keeps only the text of confirmDes before its first full-width comma.
                    if (PlatformSDKManager.instance.aldeniaSdk.isNeedSmallBuyTip())
                    {
                        ChargeItem chargeInfo = PaymentManagerDemo.instance.getChargeItem(itemInfo.chargeId);
                        if (chargeInfo != null)
                        {
                            buyPriceTip1.text = "若钻石不足，" + chargeInfo.confirmDes.Split('，')[0];
                            buyPriceTip1.gameObject.SetActive(true);
                        }
                    }
                }

			}
		} else {
			// At max level both the current and next labels show the current level's entry, and
			// the upgrade buttons give way to the max sprite.
			nextaddLabel.text = labelstrs [RoleManager.self.CurLifes[RoleManager.self.roleId] - 1];
			nextadd1Label.text = labelstrs [RoleManager.self.CurLifes[RoleManager.self.roleId] - 1];
			
			upButtons.SetActive (false);
			maxSprite.SetActive (true);
		}
        // Reapplied every frame after all the branches above.
        priceIcon.spriteName = "201406191621";
	}
    public void OnDisable()
    {
        // Clears the payment manager's charge source when this panel goes away.
        PaymentManagerDemo.instance.chargeUI = UITag.None;
    }
    void OnClose () {
		// Closing through ShowPanel removes the panel from showUIList, then re-enables the RoleUI
		// component underneath.
		UIManager.self.ShowPanel (gameObject,false);
		UIManager.self.RoleUI.GetComponent<RoleUI> ().enabled = true;
	}

	void OnUpgrade () {
        // The first upgrade of role 0 is granted directly without payment. It notifies
        // ResurrectionUI if one exists, saves isSecondShowPanel, and closes the panel.
        if (RoleManager.self.roleId == 0 && RoleManager.self.CurLifes[RoleManager.self.roleId] == 1)
        {
            RoleManager.self.UpCurLife(RoleManager.self.roleId);
            if (ResurrectionUI.self != null) {
                ResurrectionUI.self.isFromFirstUpgrade = true;
                ResurrectionUI.self.flashNum = 5;
                ResurrectionUI.self.OnEnable();
            }
            PlayerUtils.Save("isSecondShowPanel", (int)1);
            OnClose();
        }
        else if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId]) {
            if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
                TencentTVPay.self.UpgradeRole(RoleManager.self.CurLifes[RoleManager.self.roleId]);
            else
                PaymentManagerDemo.instance.onPayEquips(21 + RoleManager.self.CurLifes[RoleManager.self.roleId], false);
		}
	}
	//一键满级
	void OnUpgradeMax () {
        // Buys item 21, the same item whose price OnEnable caches for the full-level tip.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
            TencentTVPay.self.UpgradeRoleMax();
        else
            PaymentManagerDemo.instance.onPayEquips(21, false);
	}
}
