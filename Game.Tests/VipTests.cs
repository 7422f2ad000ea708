using UnityEngine;
using Xunit;

// VIP: the saved level, the show panel (buy, perks, daily reward), the purchase pop-up and the
// buffs other screens read.
public class VipTests : GameTest
{
	static VipManager Vip => VipManager.instance;
	static bool Shown(GameObject panel) => panel.activeInHierarchy;

	// A paid VIP purchase from the show panel (the billing stand-in answers paid for this call only).
	static void BuyVipPaid()
	{
		Run("click MainUI OnVip");
		Billing.AnswerPaid = true;
		Run("click VIPShowPanel OnGetRewardButton");
		EngineHost.RunFrames(2);
		Billing.AnswerPaid = false;
	}

	[Fact]
	public void TheVipLevelIsSavedAndReadBackOnTheNextStart()
	{
		Boot();
		Assert.Equal(0, Vip.getVipLevel());
		BuyVipPaid();
		Assert.Equal(1, Vip.getVipLevel());
		Run("quit");
		EngineHost.Reset();
		EngineHost.ReloadPrefs();
		Boot();
		Assert.Equal(1, Vip.getVipLevel());
		Assert.Equal("黄金VIP", Vip.getVIPNameByLevel(1));
	}

	[Fact]
	public void TheShowPanelSellsVipThenGivesItsDailyRewardOnceADay()
	{
		Boot();
		Run("click MainUI OnVip");
		string screen = Commands.Screen("VIPShowPanel");
		Assert.Contains("getRewardlabel: \"30元购买\"", screen);
		Assert.Contains("reward0/number: \"X5000\"", screen);
		Assert.Contains("privilage3/message: \"道具持续时间延长20%\"", screen);

		Run("click VIPShowPanel OnGetRewardButton");
		EngineHost.RunFrames(2);
		Assert.Equal(0, Vip.getVipLevel()); // not paid

		Billing.AnswerPaid = true;
		Run("click VIPShowPanel OnGetRewardButton");
		EngineHost.RunFrames(2);
		Billing.AnswerPaid = false;
		Assert.Equal(1, Vip.getVipLevel());
		Assert.Contains("getRewardlabel: \"领取\"", Commands.Screen("VIPShowPanel"));
		Assert.Contains("恭喜你升级至：黄金VIP", Commands.Screen("SDKLinkUI"));

		int coins = PlayerData.Coin, diamonds = PlayerData.Diamond;
		Run("click VIPShowPanel OnGetRewardButton");
		Assert.Equal(coins + 5000, PlayerData.Coin);
		Assert.Equal(diamonds + 10, PlayerData.Diamond);
		Run("click VIPShowPanel OnGetRewardButton");
		Assert.Equal(coins + 5000, PlayerData.Coin);
		Assert.Contains("今日的VIP奖励已经领取过了！", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void ThePurchasePopUpOffersTheNextTierThroughBilling()
	{
		Boot();
		VipManager.instance.vipImpl.showVIPPurchasePanel(); // as the card screen opens it for a non-VIP player
		string screen = Commands.Screen("VIPPurchasePanel");
		Assert.Contains("vipMessage: \"黄金VIP？\"", screen);
		Assert.Contains("getLable: \"30元购买\"", screen);

		Run("click VIPPurchasePanel OnClickPurchaseVIPButton");
		EngineHost.RunFrames(2);
		Assert.Equal(0, Vip.getVipLevel());
		Assert.True(Shown(UIManager.self.VIPPurchasePanel));

		Billing.AnswerPaid = true;
		Run("click VIPPurchasePanel OnClickPurchaseVIPButton");
		EngineHost.RunFrames(2);
		Billing.AnswerPaid = false;
		Assert.Equal(1, Vip.getVipLevel());
		Assert.False(Shown(UIManager.self.VIPPurchasePanel));
		Assert.Contains("恭喜你升级至：黄金VIP", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void VipLengthensPropsAndRaisesScoreAndChestChance()
	{
		Boot();
		float helmet = PropManager.self.GetHelmetTime();
		Assert.Equal(0f, Vip.getBuffScoreAddVal());
		Assert.Equal("0", Vip.getBuffChestProbability());
		BuyVipPaid();
		Assert.Equal(helmet * 1.2f, PropManager.self.GetHelmetTime(), 3);
		Assert.Equal(0.2f, Vip.getBuffScoreAddVal(), 3);
		Assert.Equal("20%", Vip.getBuffCoinAdd());
		Assert.Equal("10%", Vip.getBuffChestProbability());
	}
}
