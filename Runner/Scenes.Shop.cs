using UnityEngine;

// Scene 1's parts for shop, payment, SDK screens: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildShopParts(Component uiManager)
	{
		// The pet strip (PetModels) that FairyManager and FairyUI call petParentTrans: hidden until the pet view opens it; the shops hide it again.
		var petStrip = Root("petModels");
		petStrip.SetActive(false);
		Add(petStrip, "PetModels");
		Set(Get(GameObject.Find("FairyManager"), "FairyManager"), "petParentTrans", petStrip.transform);
		Set(Get(Panel(uiManager, "FairyUI"), "FairyUI"), "petParentTrans", petStrip.transform);

		// The treasure-box menu's buttons (GameCenterUI.buttons), dispatched by name; the last one (mail) is hidden on channel 1000000.
		var gameCenter = Panel(uiManager, "gameCenterUI");
		var buttons = new GameObject[7];
		for (int i = 0; i < buttons.Length; i++) buttons[i] = MessageButton(gameCenter, "Button_" + (i + 1), gameCenter, "onButtonClick");
		Set(Get(gameCenter, "GameCenterUI"), "buttons", buttons);

		// The iOS shop's six App Store packs, buttons "1".."6" (IOSCoinShopUI.onBuyClick reads the number from the name).
		var iosShop = Panel(uiManager, "IOSCoinShopUI");
		for (int i = 1; i <= 6; i++) MessageButton(iosShop, i.ToString(), iosShop, "onBuyClick");

		// The in-run helmet offer (BuyHelmetUI), a scene-only panel: hidden until shown.
		Child(Panel(uiManager, "PanelAnchor"), "BuyHelmetUI", "BuyHelmetUI").SetActive(false);

		var sdk = GameObject.Find("SDKLinkUI");
		var links = Get(sdk, "SDKLinkUIManager");
		// The activity pop-up (SDKLinkUIManager.activityPanel), hidden until an activity arrives; its picture is AldeniaSDK.activityImg.
		var activity = Child(sdk, "ActivityPanel", "ActivityPanel");
		activity.SetActive(false);
		var picture = Child(activity, "img", "Renderer");
		Set(Get(activity, "ActivityPanel"), "img", picture);
		Set(Get(sdk, "AldeniaSDK"), "activityImg", picture);
		Set(links, "activityPanel", activity);
		// The exchange banner (SDKLinkUIManager.exchangeBannerPanel), hidden until shown: five pictures "exchangeImg<id>" and their five dots.
		var banner = Child(sdk, "ExchangeBannerPanel", "ExchangeBannerPanel");
		banner.SetActive(false);
		var imgs = new GameObject[5];
		var points = new UISprite[5];
		string[] ids = { "5054", "5055", "5056", "5057", "5059" };
		for (int i = 0; i < imgs.Length; i++)
		{
			imgs[i] = Child(banner, "exchangeImg" + ids[i], "Renderer");
			points[i] = Child(banner, "point" + (i + 1), "UISprite").GetComponent<UISprite>();
		}
		Set(Get(banner, "ExchangeBannerPanel"), "imgs", imgs);
		Set(Get(banner, "ExchangeBannerPanel"), "points", points);
		Set(links, "exchangeBannerPanel", banner);
	}
}
