using UnityEngine;

// Scene 1's parts for roles, pets, fairies, shoes: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildRolesParts(Component uiManager)
	{
		// RoleManager's role models, one prefab a role of its config (12 rows): blank models (the art is missing).
		var roleModels = new GameObject[12];
		for (int i = 0; i < roleModels.Length; i++) roleModels[i] = Resources.Load<GameObject>("Player_" + (i + 1));
		Set(Get(GameObject.Find("RoleManager"), "RoleManager"), "roles", roleModels);

		var rolePanel = Panel(uiManager, "RoleUI");
		var roleUI = Get(rolePanel, "RoleUI");
		// The price groups: the first price and its icon in cost1, the second in cost2, so hiding a group hides its labels.
		var cost1 = Child(rolePanel, "cost1");
		Set(roleUI, "cost1", cost1);
		Set(roleUI, "price1", Child(cost1, "price1", "UILabel"));
		Set(roleUI, "moneyIcon", Child(cost1, "moneyIcon", "UISprite"));
		var cost2 = Child(rolePanel, "cost2");
		Set(roleUI, "cost2", cost2);
		Set(roleUI, "price2", Child(cost2, "price2", "UILabel"));
		Set(roleUI, "moneyIcon2", Child(cost2, "moneyIcon2", "UISprite"));
		// The role screen's models: one child a role, "1".."12", each with its animations (WalkOutMirror, Idle, ...).
		var roles = Child(rolePanel, "roles", "ChangeRolesUI");
		for (int i = 1; i <= 12; i++) Child(Child(roles, i.ToString(), "Animation"), PlayerData.transShoesName).SetActive(false); // each wears its shoe model, hidden until unlocked
		Set(roleUI, "roles", roles);
		// The roles' highlight rings (ChangeRolesUI.guangzis, one a role) and the shared one, beside the models, not among them.
		var rings = new GameObject[12];
		for (int i = 0; i < rings.Length; i++) rings[i] = Child(rolePanel, "guangzi" + (i + 1));
		Set(Get(roles, "ChangeRolesUI"), "guangzis", rings);
		Set(Get(roles, "ChangeRolesUI"), "guangzi", Child(rolePanel, "guangzi"));
		// The portrait strip (RoleUI.mRolePortrait): one portrait a role.
		var portraits = new GameObject[12];
		for (int i = 0; i < portraits.Length; i++) portraits[i] = Child(rolePanel, "portrait" + (i + 1), "UITexture");
		Set(roleUI, "mRolePortrait", portraits);

		// The prop skill upgrade panel (SkillUI), a scene-only panel: hidden until shown.
		Child(Panel(uiManager, "PanelAnchor"), "SkillUI", "SkillUI").SetActive(false);

		BuildPetParts(uiManager);
	}

	// The pet egg screen (PetUI on NewPetUI), its card prefab, the egg pop-ups and the pet effects.
	static void BuildPetParts(Component uiManager)
	{
		var petPanel = Panel(uiManager, "NewPetUI");
		var petUI = Get(petPanel, "PetUI");
		// The cards' parent, "Pets" (PetUI finds it by that name, and the cards' buttons message its parent, the panel).
		Set(petUI, "itemParent", Child(petPanel, "Pets"));
		// The egg card prefab (PetUI.item): PetEggUIListItem and the children its Refresh shows by stage; the panel's buttons send their handler with the button.
		var card = Root("PetEggItem", "PetEggUIListItem");
		foreach (var button in new[] { "Hatch:Hatch", "HatchSpeedUp:SpeedUpHatch", "BuyBtn:OnBuyPet", "HatchFeed:HatchFeed",
			"SureHatch:SureHatch", "UpGrade:UpGrade", "FullPet:GetFullPet" })
			MessageButton(card, button.Split(':')[0], null, button.Split(':')[1]);
		var cardScript = Get(card, "PetEggUIListItem");
		var buy = card.transform.Find("BuyBtn").gameObject;
		Set(cardScript, "buyBtn", buy);
		Child(buy, "type", "UISprite");
		Child(buy, "priceLabel", "UILabel");
		// The speed-up button shows its diamond price.
		var speedUp = card.transform.Find("HatchSpeedUp").gameObject;
		Set(cardScript, "priceLabel", Child(speedUp, "priceLabel", "UILabel"));
		Set(cardScript, "priceSprite", Child(speedUp, "priceSprite", "UISprite"));
		// Show/hide the grown pet (the card's own handlers), and "collect" (go to the role screen).
		var summon = Child(card, "SummonButton");
		MessageButton(summon, "Button_Show", card, "onShowClick");
		MessageButton(summon, "Button_Hide", card, "onHideClick");
		Set(cardScript, "collectBtn", MessageButton(card, "CollectBtn", card, "onCollectClick"));
		// The hatch countdown bar, its back, the time and progress labels, food icons, the "?" egg, name and property labels, sex and star.
		Child(card, "bar", "UISprite", "BarManager");
		foreach (var label in new[] { "TimeShow", "ProportionShow", "Name", "LV", "PropertyLabel", "PropertyLabel1", "PropertyLabel2" })
			Child(card, label, "UILabel");
		foreach (var sprite in new[] { "barBack", "fengmiguan", "pingguo", "wenhaodan", "Sex", "Star", "sbackstar", "sbacksex" })
			Child(card, sprite, "UISprite");
		// Where the feed effect plays, and the level-up effect (hidden until a level is gained).
		Child(card, "feedeffect");
		Child(card, "UpGradeEffect", "Animation").SetActive(false);
		Set(cardScript, "guideFinger", Child(card, "guideFinger", "UISprite", "TweenAlpha"));
		EngineHost.RegisterPrefab("UI/PetEggItem", card);
		Set(petUI, "item", card);
		// The egg drop pop-up of the pet screen is the DropPetEggPanel2 panel: the dropped egg model goes under it.
		Set(petUI, "petEggGroup", Panel(uiManager, "DropPetEggPanel2"));
		// The results screen's and the login reward's egg drop pop-up is DropPetEggPanel1 (they hide it when closed).
		Set(Get(Panel(uiManager, "ScoreCountUI"), "ScoreCountPanel"), "petEggGroup", Panel(uiManager, "DropPetEggPanel1"));
		Set(Get(Panel(uiManager, "sevenDayRewardUI"), "SevenDayRewardUI"), "petEggGroup", Panel(uiManager, "DropPetEggPanel1"));

		// The egg detail card (JieYingUI) that PetUI.showJianYingPanel shows, hidden until then.
		var detailCard = Child(petPanel, "jianyingGroup", "JieYingUI");
		detailCard.SetActive(false);
		Set(petUI, "jianyingGroup", detailCard);
		// Its egg pictures, textures that it loads untyped: the "?" egg and one a pet of the config (9).
		for (int i = 0; i <= 9; i++)
		{
			string picture = "PetEggs/" + (i == 0 ? "wenhaodan" : "petjianying" + i);
			EngineHost.RegisterAsset(picture, Resources.Load<Texture2D>(picture));
		}
		// The pet push offer's egg models (PushEggUI.egg), one a pet it may offer (ids 1..8).
		var eggs = new GameObject[8];
		for (int i = 0; i < eggs.Length; i++) eggs[i] = Resources.Load<GameObject>("PetEggs/biHeDan" + (i + 1));
		Set(Get(Panel(uiManager, "PushEggPanelUI"), "PushEggUI"), "egg", eggs);

		// The pet effects and the hatch sound, scene objects with their prefabs and clip.
		var particles = Root("PetEggParticleManager", "PetEggParticleManager");
		Set(Get(particles, "PetEggParticleManager"), "DaShanGuang", Resources.Load<GameObject>("PetEggs/DaShanGuang"));
		Set(Get(particles, "PetEggParticleManager"), "FeedEffect1", Resources.Load<GameObject>("PetEggs/FeedEffect1"));
		Root("PetEggMusicManager", "AudioSource", "PetEggMusicManager");

		// The pet carousel (FairyUI) sits on the FairyInfoUI panel beside the charm script: it closes that panel, and PlayerData sends onBuyPetSuccess there.
		var fairyManager = Get(GameObject.Find("FairyManager"), "FairyManager");
		var strip = ((FairyManager)fairyManager).petParentTrans;
		var fairyUI = Add(Panel(uiManager, "FairyInfoUI"), "FairyUI");
		Set(fairyUI, "petParentTrans", strip);
		// The pets' silhouettes on the pet strip (FairyManager.jianyingPets), one a pet of the config (9), each a textured quad.
		var shadows = new Transform[9];
		for (int i = 0; i < shadows.Length; i++) shadows[i] = Child(strip.gameObject, "jianying" + (i + 1), "Renderer").transform;
		Set(fairyManager, "jianyingPets", shadows);
		// FairyManager.petInfos: the pets' names as the inspector holds them, one a pet of the config (9).
		var names = new[] { "风翼白虎", "机械熊猫", "福运青龙", "飞天小哈", "小天使", "小恶魔", "金翼天马", "忍者喵", "圣诞鹿" };
		var infos = new PetInfo[names.Length];
		for (int i = 0; i < infos.Length; i++) infos[i] = new PetInfo { petName = names[i] };
		Set(fairyManager, "petInfos", infos);
	}
}
