/*
 * Implements JewelInterface by routing the jewel system's requests into the game. Panels open and
 * close through UIManager.ShowPanel, and items are granted through WordConfig. Prices and counts
 * come from PaymentManagerDemo's buy and charge tables. Channel checks, rank pages, collection
 * data, logs and the current date come from the platform SDK. The class keeps no state of its own,
 * and each call reads the current singletons.
 */
using System;
using JewelSystem;
using gametibvl;
using UnityEngine;

public class JewelImpl:JewelInterface {
    /// <summary>
    /// Grants through the same WordConfig.addUserItem call as AddUserItem, so both take the same
    /// item string.
    /// </summary>
    public void AddJewelReward(string str) { 
        WordConfig.addUserItem (str);
    }

    public void AddUserItem(string str){
        WordConfig.addUserItem (str);
    }

    public void CloseJewelResultUI(){
        UIManager.self.ShowPanel (UIManager.self.JewelResultPanelUI,false);
    }

    public void OpenJewelResultUI(){
        UIManager.self.ShowPanel (UIManager.self.JewelResultPanelUI,true);
    }

    public void OpenJewelUI(){
        UIManager.self.ShowPanel (UIManager.self.JewelPanelUI,true);
    }

    public void CloseJewelUI(){
        UIManager.self.ShowPanel (UIManager.self.JewelPanelUI,false);
        Debug.Log("CloseJewelUI()");
        // The collection tip on the role screen is reset only while that screen is active in the
        // hierarchy.
        if(RoleUI.self.gameObject.activeInHierarchy){
            RoleUI.self.ResetColJewelTip();
        }
    }


    public void OpenPearlShopUI(){
        UIManager.self.ShowPanel (UIManager.self.JewelShopPanelUI,true);
    }

    public void ClosePearlShopUI(){
        UIManager.self.ShowPanel (UIManager.self.JewelShopPanelUI,false);
    }

    public void ShowTipWithPic(string str){
        UIManager.self.ShowAlertTipWithPic(str, 3);
    }

    public void ShowMessage(string str){
        UIManager.self.showAlertTip(str,3.3f);
    }

    public void ShowMessageWithBox(string str){
        UIManager.self.showTipUI.Show(str, null);
    }

    public void SetChargeUITag(int tag)
    {
        // The int is cast straight to UITag and stored as the charge panel's tag.
        PaymentManagerDemo.instance.chargeUI = (UITag)tag;
    }
      
    public void BuyPearlWithMoney(int type){
        PaymentManagerDemo.instance.onPayEquips (type, false);
    }

    public void PlayJewelAni(JewelType type){
        if (GameRunUI.self!= null) {
            GameRunUI.self.PlayJewelAni (type);
        }
    }

    public void ShowLackFragmentUI()
    {
        UIManager.self.ShowPanel(UIManager.self.LackFragmentPanelUI, true);
    }

    public void CloseLackFragmentUI()
    {
        UIManager.self.ShowPanel(UIManager.self.LackFragmentPanelUI, false);
    }

    public void StartGameFromLackFragmentUI()
    {
        // All open panels are closed before OnMainPlay starts a run, so no panel is left over.
        // OnMainPlay receives null.
        UIManager.self.CloseAllShowPanel();
        MainUI.self.OnMainPlay(null);
    }

    public bool IsXiaomiChannel()
    {
        return PlatformSDKManager.instance.aldeniaSdk.IsXiaomi();
    }

    public void FileLoadImage(string url, UITexture imgTexture)
    {
        FileLoader.instance.loadAsyncImage(url, imgTexture);
    }

    /// <summary>
    /// Opens the SDK's rank page; the collection screen passes link type "jewelCollection" and
    /// the activity id.
    /// </summary>
    public void OpenOldRank(string data = "", string linkType = "normal", string actId = "")
    {
        PlatformSDKManager.instance.aldeniaSdk.openOldRank(data, linkType, actId);
    }

    public int GetBuyCount(int buyID)
    {
        // Follows the buy id to its charge entry, then splits chargeAward on '_' and parses the
        // second field. An award of "x_5" returns 5.
        BuyItem item = PaymentManagerDemo.instance.getBuyItem(buyID);
        ChargeItem itemCharge = PaymentManagerDemo.instance.getChargeItem(item.chargeId);
        string[] strs = (itemCharge.chargeAward).Split('_');
        int num = int.Parse(strs[1] ?? "");
        return num;
    }

    public int GetBuyPrice(int buyID)
    {
        BuyItem item = PaymentManagerDemo.instance.getBuyItem(buyID);
        ChargeItem itemCharge = PaymentManagerDemo.instance.getChargeItem(item.chargeId);
        // The charge price is turned into text and parsed back as an int.
        return int.Parse("" + itemCharge.price);
    }

    public void SendLog(int log)
    {
        PlatformSDKManager.instance.aldeniaSdk.sendCompetitionLog(log);
    }

    public void SendCostLog(int id, int num, int costType = 5, int itemType = 1, int itemTypeID = 1)
    {
        // costType is cast to CostType. The SDK receives id as both its first and last argument,
        // with num and 0 in between.
        PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(id, num, (CostType)costType, 0, id);

    }

    public void SendPageLog(int i, string scr, string des, string describe)
    {
        SendLogManager.instance.SendPageLog(i, scr, des, describe);
    }

    public void OpenFragmentInfoUI()
    {
        UIManager.self.ShowPanel(UIManager.self.FragmentInfoPanelUI, true);
    }

    public void CloseFragmentInfoUI()
    {
        UIManager.self.ShowPanel(UIManager.self.FragmentInfoPanelUI, false);
    }

    public void OpenJewelGetRewardUI()
    {
        Debug.Log("_------------OpenJewelGetRewardUI-----------");
        UIManager.self.ShowPanel(UIManager.self.JewelGetRewardPanelUI, true);
    }

    public void CloseJewelGetRewardUI()
    {
        UIManager.self.ShowPanel(UIManager.self.JewelGetRewardPanelUI, false);
    }

    public bool IsBigFourChannel()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isShowBuyLable();
    }

    public void GetDataFromSDK()
    {
        Debug.Log(PlatformSDKManager.instance);
        Debug.Log(PlatformSDKManager.instance.aldeniaSdk);
        PlatformSDKManager.instance.aldeniaSdk.getCollectionData();
    }

    public void OnCloseEverydayTaskUI()
    {
        UIManager.self.ShowPanel(UIManager.self.EverydayTaskPanelUI, false);
    }

    public string GetTodayCountDown()
    {
        return PlatformSDKManager.instance.aldeniaSdk.todayCountDown;
    }

	public int GetTodayDate() {
		// An empty datatimes returns 0. Otherwise the text before the first space is split on '-'
		// into year, month and day. The result is that date's day of the year, from 1 to 366.
		if (PlatformSDKManager.instance.aldeniaSdk.datatimes != "") {
			Debug.Log(PlatformSDKManager.instance.aldeniaSdk.datatimes);
			string date = PlatformSDKManager.instance.aldeniaSdk.datatimes;
			string[] dates = date.Split(' ');
			string[] times = dates[0].Split('-');
			int year = int.Parse(times[0]);
			int mounth = int.Parse(times[1]);
			int day = int.Parse(times[2]);
			DateTime dateTime = new DateTime(year,mounth,day);
			return dateTime.DayOfYear;
		}
		return 0;
	}

    public bool IsGotPetById(int id)
    {
        return PetEggManager.GetInstance().isGotPet(id);
    }

    public bool IsExecutionTestCode()
    {
        return ControlGameTestCode.isExecutionTestCode;
    }
}
