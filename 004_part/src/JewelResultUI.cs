/*
 * Shows the jewels won from one draw and, when the player is only a few pearls short, offers a
 * pearl purchase. OnEnable clears the manager's two result flags, fills the slots through Refresh,
 * then picks between the buy panel and the confirm button. OnDisable hides every slot again,
 * because Refresh only ever activates slots. Closing, confirming and the activity button all reset
 * the manager's won counts before asking jewelImpl to close this panel.
 */
using UnityEngine;

public class JewelResultUI : MonoBehaviour
{
	public static JewelResultUI instance;

	/// <summary>
	/// Slots filled in order with each jewel type won. items is used when the activity is open,
	/// itemsLocal otherwise.
	/// </summary>
	public GameObject []items;
	public GameObject []itemsLocal;
	
	public GameObject item;
	public GameObject itemLocal;
	
	public Texture pearlTex;
	
	public GameObject BuyPearl;
	public GameObject OnSureButton;
	
	public UILabel buyDes;

	int[] getItems;
	
	bool isGetAll;
	
	public void Awake()
	{
		instance = this;
	}
	
	public void OnEnable()
	{
		JewelManager.instance.isShowJewelResultUI = false;
		JewelManager.instance.isFromResultUI = false;
		
		Refresh();
		
		//珍珠购买功能
		int Count = JewelManager.instance.GetJewelValue(JewelType.PEARL,JewelManager.instance.ActivityID);
		// Pearls still missing for one box. A demand of 25 with 10 owned gives 15, which lies in
		// 1..20, so the buy panel replaces the confirm button; 30 missing, or none missing, shows
		// the confirm button instead. Both jewelImpl channel checks must be false for the offer.
		int needCount = JewelManager.instance.GetDamandPearlCount() - Count;
		if(needCount > 0 && needCount <= 20 && JewelManager.instance.GetDamandPearlCount() >= 1 && !JewelManager.instance.jewelImpl.IsXiaomiChannel() && !JewelManager.instance.jewelImpl.IsBigFourChannel())
		{
			BuyPearl.SetActive(true);
			buyDes.text = "使用珍珠可以获得抽奖次数，是否花费12元购买160珍珠？";
			OnSureButton.SetActive(false);
		}
		else
		{
			BuyPearl.SetActive(false);
			OnSureButton.SetActive(true);
		}
		
		
	}
	
	public void OnDisable()
	{
		// Because Refresh never deactivates a slot, hiding all of them here keeps a previous
		// result out of the next one. itemsLocal is indexed with the length of items, so it needs
		// at least as many entries.
		for(int i = 0;i < items.Length;i++)
		{
			items[i].SetActive(false);
			itemsLocal[i].SetActive(false);
			item.SetActive(false);
			itemLocal.SetActive(false);
		}
		
	}
	
	void Refresh()
	{
		int index = 0;
		getItems = JewelManager.instance.getJewelCount;
		
		//是否第一次获得奖池
		JewelManager.instance.isFirstGetJewel = PlayerPrefs.GetInt("isFirstGetJewel", 0) == 0;
		isGetAll = IsGetAllTypeJewel();
		
		if(JewelManager.instance.isOpenActivity)
		{
			item.SetActive(true);
			string[] imageUrls = JewelManager.instance.imageUrls;
			// Won types are packed into consecutive slots: counts {2,0,1} put type 0 with "x2" in
			// slot 0 and type 2 with "x1" in slot 1. This loop stops one short of the end, so the
			// last entry of getItems is never shown in activity mode.
			for(int i = 0;i < getItems.Length - 1;i++)
			{
				if(getItems[i] > 0)
				{
					items[index].SetActive(true);
					string spriteName = JewelManager.instance.GetJewelSpriteName(i);
					UITexture tex = items[index].GetComponent<UITexture>();					
					tex.mainTexture = JewelManager.instance.jewelTex[i];
					items[index].transform.Find("count").GetComponent<UILabel>().text = "x" + getItems[i];
					index++;
				}
			}
		}
		else
		{
			itemLocal.SetActive(true);
			
			for(int i = 0;i < getItems.Length;i++)
			{
				if(getItems[i] > 0)
				{
					itemsLocal[index].SetActive(true);
					string spriteName = JewelManager.instance.GetJewelSpriteName(i);
					itemsLocal[index].GetComponent<UISprite>().spriteName = spriteName;
					itemsLocal[index].transform.Find("count").GetComponent<UILabel>().text = "x" + getItems[i];
					index++;
				}
			}
		}
		
	}
	
	bool IsGetAllTypeJewel()
	{
		for(int i = 0;i < getItems.Length;i++)
		{
			if(getItems[i] == 0)
			{
				return false;
			}
		}
		return true;
	}
	
	public void OnClose()
	{
		JewelManager.instance.resetGetJewelCount();
		JewelManager.instance.jewelImpl.CloseJewelResultUI();
	}
	
	public void OnSure()
	{
		JewelManager.instance.resetGetJewelCount();
		JewelManager.instance.jewelImpl.CloseJewelResultUI();
	}
	
	/// <summary>
	/// Ons the buy pearl button.
	/// </summary>
	public void OnBuyPearlButton()
	{
		JewelManager.instance.isFromResultUI = true;
		JewelManager.instance.jewelImpl.SetChargeUITag(13);
		JewelManager.instance.jewelImpl.BuyPearlWithMoney(651);
	}
	
	public void OnCheckActivity()
	{
		// This is read before the write below, so the manager flag stays true for this transition
		// even though the stored value becomes 1.
		JewelManager.instance.isFirstGetJewel = PlayerPrefs.GetInt("isFirstGetJewel", 0) == 0;
		
		if(JewelManager.instance.isFirstGetJewel)
		{
			Debug.Log("---------------------isFirstEnter--------------");
			PlayerPrefs.SetInt("isFirstGetJewel",1);
		}
	    	
		JewelManager.instance.resetGetJewelCount();
		JewelManager.instance.jewelImpl.CloseJewelResultUI();
		JewelManager.instance.jewelImpl.OpenJewelUI();
	}
}
