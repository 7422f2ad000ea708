using System;
using UnityEngine;

namespace DorleRo
{
	/// <summary>
	/// What a module may ask of the game. Item ids carry their type in the first digit (2 coins,
	/// 3 diamonds, 1003 the third prop, ...), as the game's implementation reads them.
	/// </summary>
	public interface DorleRoInf
	{
		bool ChangePlayerItemCount(int itemId, int changeCount);

		LTPlayerItemInfo GetPlayerItemInfo(int itemId);

		void RegisterItemCountChangedEvent(Action<int> evt);

		void UnRegisterItemCountChangedEvent(Action<int> evt);

		void ShowPanel(string name);

		void HidePanel(string name, bool isDestroy);

		void ShowAlertTip(string tip);

		void StartBuyCoinOrDiamond(int itemId, int itemCount, Action<bool> onPayResult, GameObject obj);

		void StartBuyCharge(int chargeId, Action<bool> onPayResult, GameObject obj);

		int GetChargeIdBuyTimes(int chargeId);

		Transform GetUIRoot();

		UIAtlas GetItemAtlas();

		float GetTodayPayment();

		float GetTotalPayment();
	}
}
