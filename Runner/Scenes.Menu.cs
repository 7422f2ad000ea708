using UnityEngine;

// Scene 1's parts for main menu, run HUD, pause, props, drop boxes: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildMenuParts(Component uiManager)
	{
		// The main menu's coin and diamond bar (a scene-only panel).
		Child(Panel(uiManager, "MainUI"), "BuyCoinPanel", "BuyCoinPanel");

		// The 3D menu house: its role models "1".."12" (one a role of RoleManager's config) sit in the house and
		// walk into the mirror, so the house, the mirror picker and the menu share them.
		var house = GameObject.Find("3DUIHouse");
		var roles = Child(house, "Roles");
		for (int i = 1; i <= 12; i++) Child(roles, i.ToString(), "Animation");
		Set(Get(house, "UIHouse"), "Roles", roles);
		Set(Get(Panel(uiManager, "MainUI"), "MainUI"), "roles", roles);
		var mirrorPicker = Child(house, "SelectRole", "SelectRoleUI");	// the mirror's role picker
		Set(Get(mirrorPicker, "SelectRoleUI"), "roles", roles);
		Set(Get(house, "UIHouse"), "selectRole", Get(mirrorPicker, "SelectRoleUI"));
		// The house's camera: its clips move it between the house (menu) and the shop ("camera1", "camera4",
		// "camera5"), and UICameraControl takes the clips' events. UIManager and MainUI both drive it.
		var houseCamera = Child(house, "UICamera", "Camera", "Animation", "UICameraControl");
		Set(uiManager, "UICamera", houseCamera);
		Set(Get(Panel(uiManager, "MainUI"), "MainUI"), "UICamera", houseCamera);

		var runUI = Panel(uiManager, "GameRunUI");
		// The rival's portrait on the run screen in PK runs (GameRunUI loads it through its own ImageLoader).
		Add(runUI, "ImageLoader");
		// The timed prop's bar (magnet, flyer, double coins): its icon and how much time is left.
		Set(Get(runUI, "GameRunUI"), "propProgress", Child(runUI, "propProgress", "PropProgressUI"));
		// The "500米" distance banner: its label inside it, so hiding the banner hides the text; it slides down for
		// two seconds, then its tween hands GameRunUI.HideDistancePanel on.
		var distancePanel = Child(runUI, "distancePanel", "TweenPosition");
		Set(Get(runUI, "GameRunUI"), "distancePanel", distancePanel);
		Set(Get(runUI, "GameRunUI"), "distanceLabel", Child(distancePanel, "distanceLabel", "UILabel"));
		var slide = (TweenPosition)Get(distancePanel, "TweenPosition");
		slide.from = new Vector3(0f, 400f, -250f);
		slide.to = new Vector3(0f, 300f, -250f);
		slide.duration = 2f;
		slide.onFinished.Add(new EventDelegate((MonoBehaviour)Get(runUI, "GameRunUI"), "HideDistancePanel"));
		// The fruit that flies to the score (GameRunUI.moveItemsPrefab): its icon and the flight, which ends by
		// removing it; and the score each fruit gives (GameRunUI.scores: pineapple, banana, lollipop, as ScoreProp.getScore).
		var moveItem = Root("moveItem", "UISprite", "TweenPosition", "GameMoveItem");
		var flight = Get(moveItem, "TweenPosition");
		Set(Get(moveItem, "GameMoveItem"), "tPos", flight);
		((UITweener)flight).onFinished.Add(new EventDelegate((MonoBehaviour)Get(moveItem, "GameMoveItem"), "onFinishedMove"));
		EngineHost.RegisterPrefab("UI/moveItem", moveItem);
		Set(Get(runUI, "GameRunUI"), "moveItemsPrefab", moveItem);
		Set(Get(runUI, "GameRunUI"), "scores", new[] { 500, 500, 500 });
	}
}
