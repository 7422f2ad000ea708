/*
 * Copies the level, name, sprite names and price of one configured VIP level for the panels to
 * show and pass to purchaseVIP.
 */
using UnityEngine;

public class VIPPurchasePanelMessage
{
	public int levelID;
	public string levelName;
	public string vipNameSpriteName;
	public string iconName;
	public int price;
	public VIPPurchasePanelMessage (VipLevelMessage message)
	{
		levelID=message.level;
		levelName=message.name;
		vipNameSpriteName=message.vipNameSpriteName;
		iconName=message.IconName;
		this.price=message.price;
	}
}
