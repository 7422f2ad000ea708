using System.Collections.Generic;
using UnityEngine;

// Scene 1's parts for VIP screens: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildVipParts(Component uiManager)
	{
		var show = (UI_VIPShowPanel)Get(Panel(uiManager, "VIPShowPanel"), "UI_VIPShowPanel");
		// The show panel's daily reward slots (the tier gives three items: data/VipLevelMessage's Daily_Props_Str).
		show.vipRewardItems = new List<VIPRewardItem>();
		for (int i = 0; i < 3; i++)
		{
			var slot = Child(show.gameObject, "reward" + i);
			show.vipRewardItems.Add(new VIPRewardItem { item = slot, number = (UILabel)Add(Child(slot, "number"), "UILabel"),
				sprite = (UISprite)Add(Child(slot, "sprite"), "UISprite") });
		}
		// Its perk rows (five lines in the tier's Show_Attributes_Str).
		show.vipPrivilages = new List<VIPPrivilage>();
		for (int i = 0; i < 5; i++)
		{
			var row = Child(show.gameObject, "privilage" + i);
			show.vipPrivilages.Add(new VIPPrivilage { item = row, message = (UILabel)Add(Child(row, "message"), "UILabel") });
		}
	}
}
