/*
 * Declares the jewel types, the UI tags and the contract that the jewel screens call through
 * JewelManager.instance.jewelImpl. That contract covers opening and closing UI, purchases,
 * messages and logging.
 */
using UnityEngine;

public enum JewelType
{ 
	/// <summary>
	/// Values run from 0 to 7 in this order. FragmentInfo casts label indexes straight to this
	/// enum, so reordering it changes which count each label shows.
	/// </summary>
	REDJEWEL =0 ,
    YELLOWJEWEL ,
    BLUEJEWEL,
    GREENJEWEL,
    CYANJEWEL,
    PURPLEJEWEL ,
	PEARL ,
	NONE ,
	// Names other scripts use for the values above.
	None = NONE,
	Snow = NONE,
	TYPE_CHEST = PEARL,
}



public enum UITagJewel
{    
    /// <summary>
    /// These values are passed as an int to SetChargeUITag before a purchase. The pearl shop passes
    /// 11 and the missing-fragment screen passes 12.
    /// </summary>
    JewelUITag = 10,
    JewelShopUITag = 11,
    JewelLackUITag =12 ,
    JewelResultUITag = 13,
}



public interface JewelInterface
{
      
      void AddJewelReward(string str);

      void AddUserItem(string str);

      void CloseJewelResultUI();

      void OpenJewelResultUI();


      void CloseJewelUI();

      //充值界面
      void OpenPearlShopUI();
      void ClosePearlShopUI();

      void OpenFragmentInfoUI();
      void CloseFragmentInfoUI();

      void OpenJewelGetRewardUI();
      void CloseJewelGetRewardUI();

      
      void ShowTipWithPic(string str);
      void ShowMessage(string str);
      void ShowMessageWithBox(string str);


      void SetChargeUITag(int tag);

      void BuyPearlWithMoney(int type);

      void PlayJewelAni(JewelType type);

      void ShowLackFragmentUI();
      void CloseLackFragmentUI();

      void StartGameFromLackFragmentUI();

      void OpenJewelUI();

      bool IsXiaomiChannel();

      void FileLoadImage(string url, UITexture imgTexture);

      void OpenOldRank(string data = "", string linkType = "normal", string actId = "");

      //充值
      int GetBuyCount(int buyID);

      int GetBuyPrice(int buyID);


      void SendLog(int log);

      
      void SendCostLog(int id, int num, int costType = 5, int itemType = 1, int itemTypeID = 1);


      void SendPageLog(int i, string scr, string des, string describe);

      bool IsBigFourChannel();

      
      void GetDataFromSDK();

      void OnCloseEverydayTaskUI();

      string GetTodayCountDown();
      int GetTodayDate();
       

   
}
