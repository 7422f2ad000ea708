/*
 * Copies one configured VIP level into the form the show panel reads; a positive duration becomes
 * a day count text, and zero or less becomes a lifetime label.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPPanelShowMessage
{
	public int levelID;
	public string levelName;
	public List<Item> dailyRewards;
	public List<string> showMessages;
	public string time;
	public string iconName;
	public string vipNameSpriteName;
	public VIPPanelShowMessage (VipLevelMessage message)
	{
		levelID=message.level;
		levelName=message.name;
		dailyRewards=message.getVipProps ();
		showMessages=message.getVipShowAttrs ();
		time=message.time > 0 ? message.time + "天" : "终身";
		iconName=message.IconName;
		vipNameSpriteName=message.vipNameSpriteName;
	}
}
