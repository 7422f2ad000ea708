using UnityEngine;

// Scene 1's parts for shop, payment, SDK screens (shop-payment-sdk): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildShopParts(Component uiManager)
	{
	}
}
