/*
 * Shows a purchase prompt for one character. Show stores the id, opens the panel and fills the
 * price label. OnSure buys through the channel's own payment or through the pay manager, then
 * hides the panel. The price lookup and the purchase map the id to the same item number.
 */
using UnityEngine;

/// <summary>
/// 腾讯TV版支付UI
/// </summary>
public class PaymentTipUI : MonoBehaviour
{
	public UILabel m_PriceLabel1;//价格
	public UISprite m_MoneyIcon1;//货币类型
	
	private int roleId;//宝宝Id
	
	public delegate void TipUICallback();//回调函数
	private TipUICallback callback;
	
	/// <summary>
	/// 显示宝宝信息
	/// </summary>
	/// <param name="_roleId">宝宝Id</param>
	public void Show(int _roleId)
	{
		roleId = _roleId;			
		UIManager.self.ShowPanel (gameObject, true);		
		ShowPrice();
	}
	/// 确定购买
	private void OnSure()
	{
		if(PlatformSDKManager.instance.scriptDefineSymbol=="Channel_TencentTV")
			TencentTVPay.self.BuyRole(roleId);
		else
		{
			// Ids below 4 map to 600+id and higher ones skip 604, so id 3 gives 603 and id 4 gives
			// 605.
			if(roleId<4)//Id小于4为金币购买
			{
				PaymentManagerDemo.instance.onPayEquips(600+roleId,false);
			}
			else//ID大于4为人民币购买
			{
				PaymentManagerDemo.instance.onPayEquips (600 + roleId + 1, false);
			}
		}			
		UIManager.self.ShowPanel (gameObject, false);
	}
	
	private void OnCancel()
	{
		UIManager.self.ShowPanel (gameObject, false);
	}
	
	private void OnClose()
	{
		UIManager.self.ShowPanel (gameObject, false);
	}
	/// 显示宝宝价格及其货币类型
	private void ShowPrice()
	{
		BuyItem itemData1 ;
		H_PayType itemType1;	
		string price = "";
		if(roleId<4)
		{
			itemData1=PaymentManagerDemo.instance.getBuyItem(600+roleId);
		}
		else
		{
			itemData1=PaymentManagerDemo.instance.getBuyItem(600+roleId+1);
		}
		
		BuyCostType costType2 = itemData1.getCostType1();
		BuyCostType costType3 = itemData1.getCostType2();
		
		itemType1 = PaymentManagerDemo.instance.GetPayType(itemData1);	
		// True only for roleId 4, whose item 605 is priced by its second price in yuan.
		if(600+roleId+1 == 605)//如果是游骋
		{
			m_PriceLabel1.text=itemData1.getPrice2()+"元";
		}
		else
		{
			switch(itemType1)
			{
			case H_PayType.ByRMB:
				ChargeItem itemData =PaymentManagerDemo.instance.getChargeItem(itemData1.chargeId);
				price = itemData.price+"元";
				break;
			case H_PayType.ByCoin:
				price=itemData1.coin +"金币";
				break;
			case H_PayType.ByDiamond:
				price=itemData1.diamand +"钻石"	;
				break;
			// Other pay types fall back to the second price and cost type; the label stays empty
			// when that price is not positive or the cost type matches none of the three.
			default:
				if(itemData1.getPrice2()>0)
				{
					if(costType3 == BuyCostType.Coin)
					{
						price=itemData1.getPrice2() +"金币";
					}
					else if(costType3 == BuyCostType.Gem)
					{
						price=itemData1.getPrice2() +"钻石";						
					}
					else if(costType3 == BuyCostType.RMB)
					{
						price=itemData1.getPrice2() +"元";						
					}
				}
				break;
			}
			m_PriceLabel1.text = price;
		}
	}
}
