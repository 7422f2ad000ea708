/*
 * Shows one exchange offer and runs its purchase: OnExchange checks the stored exchange limit and
 * the manager's moon cake balance, grants each reward in rewardInfo, stores the raised count and
 * calls Refresh. Refresh shows the remaining count and switches between the price view and the
 * exchanged view. BindData must run before OnExchange or Refresh, since both read mItem.
 */
using System;
using DorleRo;
using UnityEngine;

public class LTExchangeItemUI : MonoBehaviour
{
    [LTSerializeObjAttr(type=LTSerializeObjType.ASSETBUNDLE)]
    public UILabel labPropCount;
    [LTSerializeObjAttr(type=LTSerializeObjType.GAMEOBJECT)]
    public GameObject rlNormal;
    [LTSerializeObjAttr(type=LTSerializeObjType.GAMEOBJECT)]
    public GameObject rlPrice;
    [LTSerializeObjAttr(type=LTSerializeObjType.GAMEOBJECT)]
    public GameObject rlShowCount;
    [LTSerializeObjAttr(type=LTSerializeObjType.ASSETBUNDLE)]
    public UILabel labCount;
    private LTTaskExchangeItem mItem;

	/// <summary>
	/// Flag kept in player storage per exchange id as 1 or 0; a missing key reads as not hidden.
	/// </summary>
	bool IsRealExchangeHide(int exchangeId)
	{
		return LTPlayerUtils.GetInt ("IsRealExchangeHide_" + exchangeId, 0) == 1;
	}
	void SetRealExchangeHide(int exchangeId, bool isHide)
	{
		LTPlayerUtils.Save ("IsRealExchangeHide_" + exchangeId, isHide ? 1 : 0);
	}
    public void OnExchange()
    {
        int exChanged = LTTaskExchangeManager.Instance.GetExchangedCount(mItem.exchangeId);
        // A maxExchangeCount of zero or less means no limit in this check.
        if(mItem.maxExchangeCount > 0 && 
            exChanged >= mItem.maxExchangeCount)
        {
            DorleRoManager.Instance.Inf.ShowAlertTip("该物品已经兑换过，不能继续兑换！");
            return;
        }
		if (LTTaskExchangeManager.Instance.MoonCakeCount >= mItem.needTaskPropNum) {
			LTTaskExchangeManager.Instance.MoonCakeCount -= mItem.needTaskPropNum;
			// rewardInfo is comma-separated id_count pairs: "1_1,2_1" adds one of item 1 and one
			// of item 2, and lists both in the alert.
			string[] strs = mItem.rewardInfo.Split (',');
			string getRewards = "";
			foreach (var reward in strs) {
				string[] rewardItem = reward.Split ('_');
				int propId = int.Parse (rewardItem [0]);
				int propCount = int.Parse (rewardItem [1]);
				DorleRoManager.Instance.Inf.ChangePlayerItemCount (propId, propCount);
				getRewards += DorleRoManager.Instance.Inf.GetPlayerItemInfo (propId).name + "x" + propCount + "\n";
			}
			if (!string.IsNullOrEmpty (getRewards)) {
				DorleRoManager.Instance.Inf.ShowAlertTip ("对换成功，获得:\n" + getRewards);
			}
            LTTaskExchangeManager.Instance.SetExchangedCount(mItem.exchangeId, exChanged + 1);
            // Only the in-memory item's showCount changes; it is not written to player storage
            // here.
            mItem.showCount--;
            Refresh();
		} else {
			DorleRoManager.Instance.Inf.ShowAlertTip ("道具数量不足，完成任务获得更多道具！");
		}
    }
    public void BindData(LTTaskExchangeItem item)
    {
        mItem = item;
        Refresh();
    }
    void Refresh()
    {
        if(mItem.showCount < 0)
        {
            rlShowCount.SetActive(false);
        }
        else
        {
            rlShowCount.SetActive(true);
            labCount.text = "剩余[D39F17]" + mItem.showCount + "[-]个";
        }

        labPropCount.text = "x" + mItem.needTaskPropNum;

        // A negative limit never hides the price; zero or above switches to rlNormal once the
        // stored count reaches it.
        if(mItem.maxExchangeCount >= 0 && LTTaskExchangeManager.Instance.GetExchangedCount(mItem.exchangeId) >= mItem.maxExchangeCount)
        {
            rlPrice.SetActive(false);
            rlNormal.SetActive(true);
        }
        else
        {
            rlPrice.SetActive(true);
            rlNormal.SetActive(false);
        }
    }
}
