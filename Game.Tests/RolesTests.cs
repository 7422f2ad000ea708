using System;
using System.IO;
using UnityEngine;
using Xunit;

// Roles, upgrades, skills, pets and eggs, fairies, shoes: each job from the start,
// as the player reaches it.
public class RolesTests : GameTest
{

	// A saved game: the pet egg's state as the game writes it (encoded PlayerPrefs).
	static void SavedEgg(int id, params string[] keys)
	{
		foreach (var key in keys)
		{
			var kv = key.Split('=');
			PlayerPrefs.SetString(kv[0] + id, MD5Code.Encode(kv.Length > 1 ? kv[1] : "1"));
		}
	}

	static int Egg(string key, int id) => int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key + id, MD5Code.Encode("0"))));

	static GameObject Card(int id) => UIManager.self.NewPetUI.transform.Find("Pets/" + id).gameObject;

	// Opens the pet screen from the menu and closes the egg drop pop-up it may show.
	static void OpenPetScreen()
	{
		Run("click MainUI OnPet");
		Run("wait 0.5");
		if (UIManager.self.DropPetEggPanel2.activeSelf) Run("click DropPetEggPanel2 OnClose");
		Run("wait 0.5");
	}

	// ---- roles ----

	[Fact]
	public void RoleScreenBrowsesRolesAndSavesOnlyAnUnlockedOne()
	{
		Boot();
		Run("click MainUI OnMainPlay");
		Assert.True(UIManager.self.RoleUI.activeSelf);
		Run("key D");
		Run("wait 3.5");
		Assert.Equal(1, RoleUI.self.curRoleId);
		Assert.Contains("name2: \"熊二", Commands.Screen("RoleUI"));
		Assert.Contains("price1: \"0/50\"", Commands.Screen("RoleUI")); // 50 melons, none held
		Assert.Contains("price2: \"20000\"", Commands.Screen("RoleUI"));
		Assert.Equal(0, PlayerPrefs.GetInt("RoleId")); // role 1 is locked: the selection stays
		Run("key D");
		Run("wait 3.5");
		Assert.Contains("price1: \"30000\"", Commands.Screen("RoleUI"));
		Assert.DoesNotContain("price2", Commands.Screen("RoleUI")); // one price: the second group is hidden
		Run("key A");
		Run("wait 3.5");
		Run("key A");
		Run("wait 3.5");
		Assert.DoesNotContain("price", Commands.Screen("RoleUI")); // owned: no prices
		Assert.Equal(0, RoleUI.self.curRoleId);
		Assert.True(RoleUI.self.roles.transform.Find("1").gameObject.activeSelf);
		Assert.False(RoleUI.self.roles.transform.Find("2").gameObject.activeSelf);
	}

	[Fact]
	public void RoleIsBoughtWithCoinsAndThenSelected()
	{
		Boot();
		PlayerData.self.AddCoin(20000);
		Run("click MainUI OnMainPlay");
		Run("key D");
		Run("wait 3.5");
		Run("click RoleUI OnBuy");
		Run("wait 0.2");
		Assert.True(RoleManager.self.IsRoleUnlock(1));
		Assert.Equal(1, PlayerPrefs.GetInt("boughtRole1"));
		Assert.Equal(1000, PlayerData.Coin);
		Assert.Equal(1, PlayerPrefs.GetInt("RoleId"));
	}

	[Fact]
	public void RoleShortOfCoinsGoesToARealMoneyChargeThatOnlyAPaidAnswerUnlocks()
	{
		Boot();
		Run("click MainUI OnMainPlay");
		Run("key D");
		Run("wait 3.5");
		Run("click RoleUI OnBuy");
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		Run("click lackCoinDiamond OnSure");
		Run("wait 0.2");
		Assert.False(RoleManager.self.IsRoleUnlock(1));
		Billing.AnswerPaid = true;
		Run("click RoleUI OnBuy");
		Run("click lackCoinDiamond OnSure");
		Run("wait 0.2");
		Assert.True(RoleManager.self.IsRoleUnlock(1));
		Assert.Equal(1, PlayerPrefs.GetInt("boughtRole1"));
	}

	[Fact]
	public void RoleUpgradeIsFreeOnceThenACharge()
	{
		Boot();
		Run("click MainUI OnMainPlay");
		Run("click RoleUI OnUpgrade");
		Assert.Contains("UpgradeUI/price: \"0\"", Commands.Screen("UpgradeUI"));
		Run("click UpgradeUI OnUpgrade");
		Assert.Equal(2, PlayerPrefs.GetInt("curLife0"));
		Assert.Equal(1, PlayerPrefs.GetInt("isSecondShowPanel"));
		Assert.False(UIManager.self.UpgradeUI.activeSelf);
		// Level 2 upgrades through charge 23: unpaid, the level stays.
		Run("click RoleUI OnUpgrade");
		Run("click UpgradeUI OnUpgrade");
		Run("wait 0.2");
		Assert.Equal(2, RoleManager.self.CurLifes[0]);
		Billing.AnswerPaid = true;
		Run("click UpgradeUI OnUpgrade");
		Run("wait 0.2");
		Assert.Equal(3, PlayerPrefs.GetInt("curLife0"));
	}

	[Fact]
	public void SkillPanelRaisesAPropLevel()
	{
		Boot();
		var panel = UIManager.self.PanelAnchor.transform.Find("SkillUI").gameObject;
		UIManager.self.ShowPanel(panel, true); // a scene-only panel: no code opens it
		Assert.Contains("skill1/buyBtn/price: \"500\"", Commands.Screen("SkillUI"));
		Run("click SkillUI UpMagnet");
		Assert.Equal(1, PlayerPrefs.GetInt("magnetLevel"));
		Assert.Contains("skill1/buyBtn/price: \"800\"", Commands.Screen("SkillUI"));
	}

	// ---- pets ----

	[Fact]
	public void PetScreenDropsAnEggInItsPopUp()
	{
		Boot();
		Run("click MainUI OnPet");
		Run("wait 0.5");
		Assert.Equal(1, Egg("IsCollected", 1)); // egg 1's condition (own 0 eggs) is met at once
		Assert.True(UIManager.self.DropPetEggPanel2.activeSelf);
		Assert.Contains("风翼白虎", PetUI.self.petTipLabel.text);
		Run("click DropPetEggPanel2 OnOpenEggClick");
		Assert.False(UIManager.self.DropPetEggPanel2.activeSelf);
		Assert.Contains("Pets/1/Name: \"风翼白虎   lv1\"", Commands.Screen("NewPetUI"));
	}

	[Fact]
	public void EggHatchesSpedUpWithDiamondsAndIsConfirmed()
	{
		Boot();
		OpenPetScreen();
		Run("click NewPetUI/Pets/1/Hatch");
		Run("wait 1.5");
		Assert.Equal(1, Egg("Is1Hatching", 1));
		Assert.Contains("Pets/1/TimeShow: \"00:29:5", Commands.Screen("NewPetUI/Pets/1"));
		Run("click NewPetUI/Pets/1/HatchSpeedUp"); // 30 min left at 30 diamonds an hour: 15
		Assert.Equal(5, PlayerData.Diamond);
		Assert.Equal(1, Egg("Is1HatchEnd", 1));
		Run("click NewPetUI/Pets/1/SureHatch");
		Run("wait 3.1"); // the egg breaks open
		Assert.Equal(1, Egg("Is1Hatched", 1));
		Assert.True(PetUI.self.isClickEnable);
	}

	[Fact]
	public void HatchBarCountsDownAndEndsTheHatch()
	{
		// A saved game: egg 1 started hatching (30 min) 29 min 52 s ago.
		SavedEgg(1, "IsCollected", "Is1Hatching");
		PlayerPrefs.SetString("TimeCount11", MD5Code.Encode(DateTime.Now.AddSeconds(-1792).ToString()));
		Boot();
		OpenPetScreen();
		Assert.Equal(0, Egg("Is1HatchEnd", 1));
		Run("wait 9");
		Assert.Equal(1, Egg("Is1HatchEnd", 1));
		Assert.False(Card(1).transform.Find("bar").gameObject.activeSelf);
		Assert.True(Card(1).transform.Find("SureHatch").gameObject.activeSelf);
	}

	[Fact]
	public void EggIsFedHoneyThroughItsSecondStage()
	{
		SavedEgg(1, "IsCollected", "Is1Hatching", "Is1HatchEnd", "Is1Hatched");
		Boot();
		ItemDropMgr.SetFoodHoney(5);
		OpenPetScreen();
		for (int i = 0; i < 5; i++)
		{
			Run("click NewPetUI/Pets/1/HatchFeed");
			Run("wait 1.05"); // the feed effect holds clicks for 1 s
		}
		Run("wait 1"); // and the hatch effect for 2 s
		Assert.Equal(0, ItemDropMgr.GetFoodHoney());
		Assert.Equal(5, Egg("HatchHoneyUsed", 1));
		Assert.Equal(1, Egg("Is2HatchEnd", 1));
		Run("click NewPetUI/Pets/1/SureHatch");
		Assert.Equal(1, Egg("Is2Hatched", 1));
		Assert.Contains("当前属性", Commands.Screen("NewPetUI/Pets/1"));
	}

	[Fact]
	public void PetGrowsOnApplesAndIsShownWithItsBonus()
	{
		SavedEgg(1, "IsCollected", "Is1Hatching", "Is1HatchEnd", "Is1Hatched", "Is2Hatching", "Is2HatchEnd", "Is2Hatched");
		Boot();
		ItemDropMgr.SetFoodApple(5);
		OpenPetScreen();
		Run("click NewPetUI/Pets/1/SummonButton/Button_Show");
		Assert.Equal(0, PlayerPrefs.GetInt("petVisibleReg_0")); // level 1 pets can't be shown yet
		for (int i = 0; i < 5; i++)
		{
			Run("click NewPetUI/Pets/1/UpGrade");
			Run("wait 1.05");
		}
		Run("wait 2.3"); // the level-up effect and the pet's show
		Assert.Equal(1, Egg("Level", 1));
		Assert.Contains("Pets/1/Name: \"风翼白虎   lv2\"", Commands.Screen("NewPetUI/Pets/1"));
		Run("click NewPetUI/Pets/1/SummonButton/Button_Show");
		Assert.Equal(1, PlayerPrefs.GetInt("petVisibleReg_0"));
		Assert.Equal(0.06f, FairyManager.self.coinAdd, 3); // gold 5 + level 1, in hundredths
		Run("click NewPetUI/Pets/1/SummonButton/Button_Hide");
		Assert.Equal(0, PlayerPrefs.GetInt("petVisibleReg_0"));
		Assert.Equal(0f, FairyManager.self.coinAdd);
	}

	[Fact]
	public void PetEggIsBoughtWithDiamonds()
	{
		Boot();
		PlayerData.self.AddDiamond(60);
		OpenPetScreen();
		Run("click NewPetUI/Pets/2/BuyBtn"); // 70 diamonds
		Run("wait 0.5");
		Assert.Equal(1, Egg("IsCollected", 2));
		Assert.Equal(10, PlayerData.Diamond);
	}

	[Fact]
	public void FullPetChargeRaisesTheEggToItsLastLevelOnlyWhenPaid()
	{
		SavedEgg(1, "IsCollected", "Is1Hatching", "Is1HatchEnd", "Is1Hatched", "Is2Hatching", "Is2HatchEnd", "Is2Hatched");
		Boot();
		OpenPetScreen();
		Run("click NewPetUI/Pets/1/FullPet");
		Run("wait 0.2");
		Assert.Equal(0, Egg("Level", 1));
		Billing.AnswerPaid = true;
		Run("click NewPetUI/Pets/1/FullPet");
		Run("wait 0.2");
		Assert.Equal(9, Egg("Level", 1));
		Assert.Contains("已满级", Commands.Screen("NewPetUI/Pets/1"));
	}

	[Fact]
	public void PetFoodShopSellsHoneyForRealMoney()
	{
		Boot();
		OpenPetScreen();
		int honey = ItemDropMgr.GetFoodHoney();
		Run("click NewPetUI onAddHoneyClick");
		Assert.True(UIManager.self.petFoodShopUI.gameObject.activeSelf);
		Run("click petFoodShopUI onSmallChargeClick");
		Run("wait 0.2");
		Assert.Equal(honey, ItemDropMgr.GetFoodHoney());
		Billing.AnswerPaid = true;
		Run("click petFoodShopUI onSmallChargeClick");
		Run("wait 0.2");
		Assert.True(ItemDropMgr.GetFoodHoney() > honey);
	}

	[Fact]
	public void PetPushOfferSellsALockedPet()
	{
		Boot();
		PlayerData.self.AddDiamond(500);
		UIManager.self.ShowPanel(UIManager.self.PushEggPanelUI, true); // as the results screen shows it
		int id = PushEggUI.instance.curPetID;
		Assert.Contains(id, new[] { 3, 4, 6, 7, 8 });
		Assert.Equal(PetEggManager.GetInstance().GetPetEgg(id + "").name, PushEggUI.instance.nameLabel.text);
		Run("click PushEggPanelUI OnBuy");
		Run("wait 0.2");
		Assert.True(PetEggManager.GetInstance().isGotPet(id));
		Assert.False(UIManager.self.PushEggPanelUI.activeSelf);
	}

	// Only MainPetUIManager's hit test on an egg opens the egg card, and the scene holds none; the test opens it as it would.
	[Fact]
	public void EggCardShowsAnUncollectedEggAndGoesToTheShop()
	{
		Boot();
		OpenPetScreen();
		JieYingUI.id = 2;
		PetUI.self.showJianYingPanel();
		string screen = Commands.Screen("jianyingGroup");
		Assert.Contains("Name: \"" + PetEggManager.GetInstance().GetPetEgg("2").name + "\"", screen);
		Assert.Contains("未收集", screen);
		Assert.True(Commands.Find("jianyingGroup/GoCollect").activeSelf);
		Run("click jianyingGroup GoCollect");
		Assert.False(UIManager.self.NewPetUI.activeSelf);
		Assert.True(MainUI.self.shopGroup.activeSelf);
	}

	// ---- fairies ----

	[Fact]
	public void FairyCarouselShowsAGrownPetAndMovesBetweenPets()
	{
		SavedEgg(1, "IsCollected", "Is1Hatching", "Is1HatchEnd", "Is1Hatched", "Is2Hatching", "Is2HatchEnd", "Is2Hatched", "Level=1");
		Boot();
		Run("click MainUI OnMainPlay");
		PlayerPrefs.SetInt("currentPetIndex", 0);
		Run("click FairyManager ShowFairyInfo");
		Assert.Contains("nameLabel: \"风翼白虎\"", Commands.Screen("FairyInfoUI"));
		Run("click FairyInfoUI onShowClick");
		Assert.True(FairyManager.self.getPetVisible(0));
		Assert.Equal(0.06f, FairyManager.self.coinAdd, 3);
		Run("click FairyInfoUI next");
		Run("wait 1.2");
		Assert.Contains("nameLabel: \"机械熊猫\"", Commands.Screen("FairyInfoUI"));
		Assert.Equal(-FairyUI.self.DeltaMove, PetModels.self.transform.localPosition.x, 1);
		Run("click FairyInfoUI OnClose");
		Assert.False(UIManager.self.FairyInfoUI.activeSelf);
	}

	[Fact]
	public void CharmIsRemovedForCoinsAndTheNextRemovalCostsDiamonds()
	{
		Boot();
		Run("click MainUI OnMainPlay");
		Run("click FairyManager ShowFairyInfo");
		Run("click FairyInfoUI OnDeleteFairy"); // 2000 coins: short, the charge page opens
		Assert.Equal(0, FairyManager.self.DeleteTimes);
		PlayerData.self.AddCoin(1000);
		Run("click FairyInfoUI OnDeleteFairy");
		Run("wait 1");
		Assert.Equal(0, PlayerData.Coin);
		Assert.Equal(1, FairyManager.self.DeleteTimes);
		Assert.Equal("None", MD5Code.Decode(PlayerPrefs.GetString("fairymode")));
		Assert.False(UIManager.self.FairyInfoUI.activeSelf);
		Run("click FairyManager ShowFairyInfo");
		Run("click FairyInfoUI OnDeleteFairy"); // 20 diamonds
		Assert.Equal(0, PlayerData.Diamond);
		Assert.Equal(2, FairyManager.self.DeleteTimes);
	}

	// ---- images ----

	[Fact]
	public void ImageIsDownloadedOnceThenReadFromItsCache()
	{
		Boot();
		string file = Path.Combine(Application.persistentDataPath, "award.png");
		File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		string url = "file://" + file;
		Texture got = null;
		FileLoader.instance.loadAsyncImage(url, t => got = t);
		EngineHost.RunSeconds(0.1f);
		Assert.NotNull(got);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "ImageCache", FileLoader.CacheName(url))));
		File.Delete(file);
		got = null;
		FileLoader.instance.loadAsyncImage(url, t => got = t);
		EngineHost.RunSeconds(0.1f);
		Assert.NotNull(got);
		// Without a network a download fails: nothing is shown or cached.
		FileLoader.instance.loadAsyncImage("http://img.example/a.png", t => got = null);
		EngineHost.RunSeconds(0.1f);
		Assert.NotNull(got);
	}

	// ---- shoes ----

	[Fact]
	public void ShoesAreUnlockedAndUpgradedWithCoinsAndShownOnTheRole()
	{
		Boot();
		PlayerData.self.AddCoin(13000);
		Run("click MainUI OnMainPlay");
		ShoesUI.Show(); // the screen's own opener: no code or message reaches it
		Assert.Contains("tital: \"熊大跑鞋\"", Commands.Screen("ShoesUI"));
		Run("click ShoesUI OnButtonUpgrade"); // unlock: 10000 coins
		Assert.Equal(1, PlayerPrefs.GetInt("ShoesUnlock_0"));
		Assert.Contains("btnPayNum: \"5000\"", Commands.Screen("ShoesUI"));
		Run("click ShoesUI OnButtonUpgrade"); // level 1: 5000 coins, short by 1000
		Assert.Equal(0, PlayerPrefs.GetInt("ShoesLevel_0"));
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		PlayerData.self.AddCoin(1000);
		Run("click ShoesUI OnButtonUpgrade");
		Assert.Equal(1, PlayerPrefs.GetInt("ShoesLevel_0"));
		Assert.Equal(0, PlayerData.Coin);
		Run("click ShoesUI OnClose");
		Assert.True(RoleUI.self.roles.transform.Find("1/" + PlayerData.transShoesName).gameObject.activeSelf);
	}

	[Fact]
	public void ShoesMaxLevelAndGiftAreRealMoneyCharges()
	{
		Boot();
		Run("click MainUI OnMainPlay");
		ShoesUI.Show();
		Billing.AnswerPaid = true;
		ShoesUI.instance.isChangeButton = false;
		Run("click ShoesUI OnButtonUnpgradeMax"); // charge 628
		Run("wait 0.2");
		Assert.Equal(3, PlayerPrefs.GetInt("ShoesLevel_0"));
		Run("click ShoesUI OnButtonBuyGift");
		Assert.True(UIManager.self.ShoesGiftUI.activeSelf);
		Run("click ShoesGiftUI OnClickBuy"); // charge 629: every shoe
		Run("wait 0.2");
		Assert.True(PlayerData.self.IsShoesAllUnlock());
		Assert.False(UIManager.self.ShoesGiftUI.activeSelf);
		Run("click ShoesUI OnButtonNextShoes");
		Assert.Contains("tital: \"熊二跑鞋\"", Commands.Screen("ShoesUI"));
		Assert.Contains("btnLabel: \"升级\"", Commands.Screen("ShoesUI"));
	}

	[Fact]
	public void UnlockedShoeIsWornInTheRun()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		PlayerPrefs.SetInt("ShoesUnlock_0", 1);
		Boot();
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
		Run("wait 1");
		var role = GameObject.Find("Player").GetComponent<PlayerControl>().role;
		Assert.True(role.transform.Find(PlayerData.transShoesName).gameObject.activeSelf);
	}
}
