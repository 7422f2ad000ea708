using System;
using System.Reflection;
using UnityEngine;

// Scene 1's parts for jewel event, daily challenge, pearl shop: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildJewelParts(Component uiManager)
	{
		// JewelManager's pictures of the six fragments and the pearl (JewelType 0..6; the art is missing, so blank ones).
		var jewelTex = new Texture[7];
		for (int i = 0; i < jewelTex.Length; i++) jewelTex[i] = new Texture2D(64, 64) { name = "sjhd_" + (i + 1) };
		Set(Get(GameObject.Find("JewelManager"), "JewelManager"), "jewelTex", jewelTex);
		// The run HUD's daily-challenge fragment slots, one a JewelType a pickup can give (six colours and the pearl).
		JewelSlots(Get(Panel(uiManager, "GameRunUI"), "GameRunUI"), "fragments", 7);

		// Daily challenge: six fragment pictures with their grey covers; four day slots (the fifth day is the effect box).
		var task = Get(Panel(uiManager, "EverydayTaskPanelUI"), "EverydayTaskUI");
		JewelSlots(task, "fragmentsUITex", 6);
		JewelSlots(task, "greyBgs", 6);
		foreach (var field in new[] { "todays", "otherdays", "checks", "rewardCount" }) JewelSlots(task, field, 4);

		// Collection screen: a count label, picture and lack marker per colour; five reward tiers.
		var jewelUI = Get(Panel(uiManager, "JewelPanelUI"), "JewelUI");
		foreach (var field in new[] { "jewelCountLabels", "FragmentUITexs", "lackGo" }) JewelSlots(jewelUI, field, 6);
		foreach (var field in new[] { "rewardSprite", "rewardNames", "rewardDes" }) JewelSlots(jewelUI, field, 5);

		// Fragment info: the six fragments and the pearl, each with its count.
		var info = Get(Panel(uiManager, "FragmentInfoPanelUI"), "FragmentInfo");
		JewelSlots(info, "items", 7);
		JewelSlots(info, "counts", 7);

		// The run's jewel summary: six picture slots (event art) and seven sprite slots (local art, pearl too).
		var result = Get(Panel(uiManager, "JewelResultPanelUI"), "JewelResultUI");
		JewelSlots(result, "items", 6, "UITexture");
		JewelSlots(result, "itemsLocal", 7, "UISprite");
	}

	// An inspector array of a script filled with n blank children named after the field; a GameObject
	// array's children carry the given script.
	static void JewelSlots(Component script, string field, int n, string childScript = "")
	{
		var f = script.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		var type = f.FieldType.GetElementType();
		var slots = Array.CreateInstance(type, n);
		for (int i = 0; i < n; i++)
		{
			var go = Child(script.gameObject, field + i, type == typeof(GameObject) ? childScript : type.Name);
			slots.SetValue(type == typeof(GameObject) ? (object)go : go.GetComponent(type), i);
		}
		f.SetValue(script, slots);
	}
}
