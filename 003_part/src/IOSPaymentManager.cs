/*
 * Sells in-game goods and handles real-money store purchases for the game. Start sends all store
 * product identifiers to StoreKitBinding as one request. onPayEquips takes a cost type and either
 * starts a store purchase or deducts coins, melons or diamonds from PlayerData before granting the
 * item. Otherwise it opens the charge page. Store purchases flow from startPurchaseByStoreKit
 * through purchaseProduct into StoreKitBinding, which calls back onStoreKitPaySuccess or
 * onStoreKitPayFailed. The success path maps the product identifier back to a 1-based charge id
 * and grants that package's diamonds.
 */
using UnityEngine;
using System.Collections.Generic;






public class IOSPaymentManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the last-awakened manager without a reference.
	/// </summary>
	public static IOSPaymentManager instance;
	/// <summary>
	/// Order matters: position i holds charge id i + 1, both when buying in purchaseProduct and
	/// when mapping back in getPurchaseIdByProduct.
	/// </summary>
	public string[] productIdentifiers = new string[]{
				"com.dorteza.xiongdakuaipao.goods1",
				"com.dorteza.xiongdakuaipao.goods2",
				"com.dorteza.xiongdakuaipao.goods3",
				"com.dorteza.xiongdakuaipao.goods4",
				"com.dorteza.xiongdakuaipao.goods5",
				"com.dorteza.xiongdakuaipao.goods6",
	};

	private List<StoreKitProduct> _products;
	/// <summary>
	/// Built once in Start; an extra Start call would append a second copy of the list to the
	/// existing text.
	/// </summary>
	string requestData = "";
	void Awake()
	{
		instance = this;
	}

	void Start()
	{

		// Joins the identifiers with commas and no trailing separator, e.g. "a", "b", "c" gives
		// "a,b,c"; the last entry is added after the loop, so the array must hold at least one
		// identifier.
		for (int i = 0; i < productIdentifiers.Length - 1; i++) {
			requestData = requestData + productIdentifiers [i] + ",";
		}
		requestData += productIdentifiers [productIdentifiers.Length - 1];
		StoreKitBinding.requestProductData(requestData);


	}

	/// <summary>
	/// Dispatches one purchase request by cost type. Currency cases grant only when the matching
	/// cost method succeeded, and send a cost log after granting. Failed payments open the charge
	/// page. Types matching no case do nothing.
	/// </summary>
	public void onPayEquips (int type)
	{
		Debug.Log (type);
		switch (type) {
		case (int)PaymentBaseSDK.CostType.SHAO_1:
		case (int)PaymentBaseSDK.CostType.SHAO_2:
		case (int)PaymentBaseSDK.CostType.SHAO_3:
		case (int)PaymentBaseSDK.CostType.SHAO_4:
		case (int)PaymentBaseSDK.CostType.SHAO_5:
		case (int)PaymentBaseSDK.CostType.SHAO_6:
			{
				// type goes straight to purchaseProduct as the charge id, which indexes
				// productIdentifiers[type - 1], so these values must lie in
				// 1..productIdentifiers.Length.
				startPurchaseByStoreKit (type);
			}
			break;
		//roles
		case (int)PaymentBaseSDK.CostType.ROLE_2:
		case (int)PaymentBaseSDK.CostType.ROLE_3:
		case (int)PaymentBaseSDK.CostType.ROLE_4:
		case (int)PaymentBaseSDK.CostType.ROLE_5:
		case (int)PaymentBaseSDK.CostType.ROLE_6:
		case (int)PaymentBaseSDK.CostType.ROLE_7:
		case (int)PaymentBaseSDK.CostType.ROLE_8:
			{
				// Role cost types are offset by 200 from role ids, e.g. type 203 buys role 3.
				var roleId = type - 200;
				RoleConfig roleConfig = RoleManager.self.GetRoleConfig (roleId);

				// Short-circuit order: melons are checked and spent only if price2 is positive and
				// costType2 is melon. If that fails, it falls through to the coin or diamond
				// price, so a role with both prices can still be bought with the second currency.
				if (roleConfig.price2 > 0 && roleConfig.costType2 == BuyCostType.BUY_TYPE_MELON && costMelon (roleConfig.price2)) {
					PlayerData.self.onBuyRoleSuccess (roleId);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (208, 0, SDKConst.CostType.None, 0, 0);
					
				} else if (roleConfig.costType == BuyCostType.BUY_TYPE_COIN && costCoin (roleConfig.price)) {
					PlayerData.self.onBuyRoleSuccess (roleId);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
					
				} else if (roleConfig.costType == BuyCostType.BUY_TYPE_DIAMOND && costDiamond (roleConfig.price)) {
					PlayerData.self.onBuyRoleSuccess (roleId);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
					
				} else {
					PlayerData.self.openChargePage ();
				}
			
			}
			break;
		//skill
		case (int)PaymentBaseSDK.CostType.SKILL_WINGMAN_LVUP:
			{
				if (!costCoin (2000)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.levelUp (2);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.SKILL_RESCUE_LVUP:
			{
				if (!costCoin (20000)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.levelUp (3);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.SKILL_RETRO_LVUP:
			{
				if (!costDiamond (60)) {
					PlayerData.self.openChargePage ();
				} else {
					// The argument to levelUp picks which skill rises: 2, 3, 4 and 5 for the four
					// skill cases here.
					PlayerData.self.levelUp (4);          
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.SKILL_INRAGE_LVUP:
			{
				if (!costDiamond (100)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.levelUp (5);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.SKILL_BUFF_CAPACITY:
			{
				if (!costDiamond (150)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.fullSkill();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		//item
		case (int)PaymentBaseSDK.CostType.COIN_10000://金币价格20 
			{
				if (!costDiamond (20)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.AddCoin (10000);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.HELMET:
			{
				if (!costCoin (5000)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onBuyHelmetSuccess ();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.MAGNET:
			{
				if (!costDiamond (10)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onBuyMagnetSuccess ();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.INVINCIBLE:
			{
				if (!costCoin (2000)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onBuyFlySuccess ();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.MULTCOIN:
			{
				if (!costDiamond (30)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onBuyDoubleCoinSuccess ();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.LUCKCODE:
			{
				if (!costCoin (1000)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onBuyLotterySuccess ();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.ITEM_PACKGE:
			{
				if (!costDiamond (60)) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onBuyItemPackge ();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.PEANUT_1:
		case (int)PaymentBaseSDK.CostType.PEANUT_2:
			{
				if (!costDiamond (20)) {
					PlayerData.self.openChargePage ();
				} else {
					// Both food tiers report to the pet food shop UI instead of PlayerData and
					// send no cost log.
					UIManager.self.petFoodShopUI.onBuySuccess ();
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.COOKIES_1:
		case (int)PaymentBaseSDK.CostType.COOKIES_2:
			{
				if (!costDiamond (60)) {
					PlayerData.self.openChargePage ();
				} else {
					UIManager.self.petFoodShopUI.onBuySuccess ();
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.SURVIVAL:
			{
				// The price rises with singleSurvivalCount, see getSusuiveCost.
				if (!costDiamond (getSusuiveCost())) {
					PlayerData.self.openChargePage ();
				} else {
					PlayerData.self.onSusuivalSuccuss();
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		case (int)PaymentBaseSDK.CostType.EVERYDAY://500钻石所有角色+所有食物各40个
			{
				if (!costDiamond (500)) {
					PlayerData.self.openChargePage ();
				} else {
					// Besides unlocking roles 1 to 7, adds 40 to each of the two stored food
					// counts.
					getAllRoles ();
					ItemDropMgr.SetFoodApple (ItemDropMgr.GetFoodApple ()+ 40);
					ItemDropMgr.SetFoodHoney (ItemDropMgr.GetFoodHoney () + 40);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog (type, 0, SDKConst.CostType.None, 0, 0);
				}
			}
			break;
		default:
			break;
		}
	}

		/// <summary>
		/// Returns 10 for the first use, 15 for the second and 20 for every later one, since any
		/// count other than 0 or 1 takes the last branch.
		/// </summary>
		int getSusuiveCost()
		{
				if (PlayerData.self.singleSurvivalCount == 0)
						return 10;
				else if (PlayerData.self.singleSurvivalCount == 1)
						return 15;
				else 
						return 20;
				
		}

/// <summary>
/// Deducts only when the balance covers the cost, so the balance cannot go below zero here.
/// Equality is enough: 2000 coins with a 2000 cost leaves 0 and returns true.
/// </summary>
public bool costCoin(int needCoinNum) 
{
		if (PlayerData.Coin >= needCoinNum)
				PlayerData.self.AddCoin(-needCoinNum);
		else
				return false;
	return true;
}

		/// <summary>
		/// Same check-then-deduct pattern as costCoin, using the melon balance.
		/// </summary>
		public bool costMelon (int needMelonNum)
		{
				if (PlayerData.Melon >= needMelonNum)
						PlayerData.self.AddMelon (-needMelonNum);
				else
						return false;
				return true;
		}

		public bool costPeach (int needPeachNum)
		{
				if (PlayerData.Peach >= needPeachNum)
						PlayerData.self.AddPeach (-needPeachNum);
				else
						return false;
				return true;
		}

/// <summary>
/// Negative costs are refused, because AddDiamond(-cost) would then add diamonds. A cost of zero
/// always succeeds.
/// </summary>
bool costDiamond(int costDiamond) 
{
	if (costDiamond < 0) {
			return false;
		} else {
			if (PlayerData.diamond >= costDiamond)
					PlayerData.self.AddDiamond (-costDiamond);
			else
					return false;
			return true;
		}
}


	/// <summary>
	/// The loading panel opens after the purchase is started; each StoreKit callback below hides it
	/// again.
	/// </summary>
	public void startPurchaseByStoreKit (int purchaseId)
	{
		Debug.Log ("startPurchaseByStoreKit:__purchaseId:" + purchaseId);
		purchaseProduct (purchaseId, onStoreKitPaySuccess, onStoreKitPayFailed);
		UIManager.self.ShowPanel (UIManager.self.shotLoadingUI.gameObject, true);
	}

	public void onStoreKitPayFailed (string error)
	{
		Debug.Log ("PayFailed:" + error);
		UIManager.self.ShowPanel (UIManager.self.shotLoadingUI.gameObject, false);
		// Only hides the loading panel and shows a tip; no balances change on failure.
		UIManager.self.tipsUI.show ("Payment Failed。。。");
	}

	public void onStoreKitPaySuccess (string productIdentifier, string receipt, int quantity)
	{
		Debug.Log ("onStoreKitPaySuccess__productIdentifier:" + productIdentifier);
		UIManager.self.ShowPanel (UIManager.self.shotLoadingUI.gameObject, false);
		Debug.Log ("hideShotLoading");
		// An identifier not in productIdentifiers gives -1 and returns before any grant or log;
		// the loading panel is already hidden by then.
		int chargeId = getPurchaseIdByProduct (productIdentifier);
		Debug.Log ("purchaseId:" + chargeId);
		if (chargeId == -1) {
			return;
		}
		// Each package adds diamonds and, when the payment SDK object exists, raises TotalPrice
		// and DayCharge by 1 each. The first package also gives 5000 coins, and the sixth also
		// unlocks every role. A charge id matching no case grants nothing but still reaches the
		// charge log below.
		switch (chargeId) {
		case PaymentBaseSDK.CHARGE_ID_1:
			PlayerData.self.AddDiamond (60);
			if (PaymentManagerDemo.instance != null && PaymentManagerDemo.instance.paymentSdk != null) {
				PaymentManagerDemo.instance.paymentSdk.TotalPrice += 1;
				PaymentManagerDemo.instance.paymentSdk.DayCharge += 1;
			}
			PlayerData.self.AddCoin (5000);
			break;
		case PaymentBaseSDK.CHARGE_ID_2:
			PlayerData.self.AddDiamond (140);
			if (PaymentManagerDemo.instance != null && PaymentManagerDemo.instance.paymentSdk != null) {
				PaymentManagerDemo.instance.paymentSdk.TotalPrice += 1;
				PaymentManagerDemo.instance.paymentSdk.DayCharge += 1;
			}
			break;
		case PaymentBaseSDK.CHARGE_ID_3:
			PlayerData.self.AddDiamond (280);
			if (PaymentManagerDemo.instance != null && PaymentManagerDemo.instance.paymentSdk != null) {
				PaymentManagerDemo.instance.paymentSdk.TotalPrice += 1;
				PaymentManagerDemo.instance.paymentSdk.DayCharge += 1;
			}
			break;
		case PaymentBaseSDK.CHARGE_ID_4:
			PlayerData.self.AddDiamond (500);
			if (PaymentManagerDemo.instance != null && PaymentManagerDemo.instance.paymentSdk != null) {
				PaymentManagerDemo.instance.paymentSdk.TotalPrice += 1;
				PaymentManagerDemo.instance.paymentSdk.DayCharge += 1;
			}
			break;
		case PaymentBaseSDK.CHARGE_ID_5:
			PlayerData.self.AddDiamond (1200);
			if (PaymentManagerDemo.instance != null && PaymentManagerDemo.instance.paymentSdk != null) {
				PaymentManagerDemo.instance.paymentSdk.TotalPrice += 1;
				PaymentManagerDemo.instance.paymentSdk.DayCharge += 1;
			}
			break;
		case PaymentBaseSDK.CHARGE_ID_6:
			PlayerData.self.AddDiamond (3000);
			if (PaymentManagerDemo.instance != null && PaymentManagerDemo.instance.paymentSdk != null) {
				PaymentManagerDemo.instance.paymentSdk.TotalPrice += 1;
				PaymentManagerDemo.instance.paymentSdk.DayCharge += 1;
			}
			getAllRoles ();
			break;
		}
		Debug.Log ("sendChargeLog:" + chargeId);
		PlatformSDKManager.instance.sendChargeLog ((int)chargeId);
		// Runs after every recognised purchase, whichever case matched.
		PaymentManagerDemo.instance.chargeUI = UITag.None;
	}

	/// <summary>
	/// Unlocks role ids 1 through 7 one by one.
	/// </summary>
	public void getAllRoles ()
	{
		PlayerData.self.onBuyRoleSuccess (1);
		PlayerData.self.onBuyRoleSuccess (2);
		PlayerData.self.onBuyRoleSuccess (3);
		PlayerData.self.onBuyRoleSuccess (4);
		PlayerData.self.onBuyRoleSuccess (5);
		PlayerData.self.onBuyRoleSuccess (6);
		PlayerData.self.onBuyRoleSuccess (7);	
	}

	/// <summary>
	/// Linear search returning the 1-based position, e.g. the third identifier gives 3. A null
	/// array entry is compared as an empty string.
	/// </summary>
	int getPurchaseIdByProduct (string productIdentifier)
	{
		for (int i = 0; i < productIdentifiers.Length; i++) {
			if ((productIdentifiers [i] ?? "") == productIdentifier) {
				return i + 1;
			}
		}
		return -1;
	}


	public bool canMakePayment ()
	{
		return StoreKitBinding.canMakePayments ();
	}

	public void purchaseProduct (int id, OnStoreKitPurchaseProductSuccessCallback successCallback, OnStoreKitPurchaseProductFailedCallback failedCallback)
	{
		// Converts the 1-based id back to an array index and always buys a quantity of 1.
		StoreKitBinding.purchaseProduct (productIdentifiers [id - 1], 1, successCallback, failedCallback);
	}
}
