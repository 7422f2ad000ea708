/*
 * Drives the end-of-run score screen. Each time it is enabled it credits the run's red envelopes,
 * sets buttons and captions for the build channel and challenge mode, resets the gold box and
 * reward slots, refreshes the counter labels and hands itself to ItemDropMgr.OpenBox. ShowAnim
 * then fills the reward slots, replays the box drop tween and, outside the rank-PK mode, starts
 * the pet egg drop, whose models arrive through NetLoader callbacks. The box sequence runs
 * onBoxDownAnimOver, openBoxAnim, openAnimOver, showReward in that order, with isBoxDown letting
 * it run once per ShowAnim. A three-second timer in Update gates OnClose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.aldenia.services.core.define;


public class ScoreCountPanel : MonoBehaviour,IOpenBox
{
	
	public UILabel score;
	public UILabel distance;
	public UILabel coin;
	public UILabel award;
	
	/// <summary>
	/// Set by ChangeMission and read by UpdateMissionInfo and the award caption; it stays null
	/// until ChangeMission has run.
	/// </summary>
	private MissionList curMission = null;
	
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static ScoreCountPanel self = null;

	public GameObject mission1 = null;
	public GameObject mission2 = null;
	public GameObject mission3 = null;

	//FIFA
	public GameObject FIFABox;
	public GameObject goldBox;
	/// <summary>
	/// rewards and rewardLabels are indexed in parallel by ShowAnim, so each needs at least as many
	/// entries as the icon array passed in.
	/// </summary>
	public GameObject[] rewards;
	public UILabel[] rewardLabels;
	public GameObject[] imgs;
	bool allcomplete = false;
	public UILabel puzzlelabel;
	public UILabel peachlabel;
	public UILabel melonlabel;
    public UILabel redlabel;

	/// <summary>
	/// Egg model currently parented under petEggGroup; it is destroyed before a new drop and when
	/// the egg group closes.
	/// </summary>
	private GameObject curDropEgg = null;
	public GameObject petEggGroup = null;
	public UILabel petTipLabel = null;
	
	/// <summary>
	/// -1 means no egg dropped; dropEgg writes it and the model callbacks and OnOpenEggClick read
	/// it.
	/// </summary>
	private int curDropEggId = -1;
	
	public UILabel restartLabel;
	public UILabel rankLabel;
	public GameObject shareBtn;
	public GameObject upgradeBtn;
	
	public GameObject tiebaIcon;
	
	public GameObject coinBtn, diamondBtn,saveBtn;

	/// <summary>
	/// Caches the gold box's authored position and scale so OnEnable can restore them after a
	/// previous showing tweened or hid the box.
	/// </summary>
	void Awake () {
		self = this;
		tempPos = goldBox.transform.localPosition;
		tempScale = goldBox.transform.localScale;
	}
	Vector3 tempScale= Vector3.one;
	Vector3 tempPos = Vector3.one;
	
	/// <summary>
	/// Adds scaled frame time until three seconds pass, then sets scoreBoardShowOver, which OnClose
	/// requires; this class never clears the flag again.
	/// </summary>
	void Update () {
		if(scoreBoardShowOver)return;
		t+=Time.deltaTime;
		if(t >= 3.0f){
			scoreBoardShowOver = true;
			t = 0;
		}
	}

	/// <summary>
	/// Parses a VIP buff such as "20%": the last character is cut, 20 becomes 0.2, and score 1234
	/// yields floor(246.8) = 246. It returns 0 in rank-PK mode or when there is no percent sign,
	/// and a non-numeric prefix makes float.Parse throw.
	/// </summary>
	int GetVipAddScore ()
	{

		int vipAddScore=0;
		if(!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
		{
			if(VipManager.instance.getBuffScoreAdd().Contains("%")){
				vipAddScore=Mathf.FloorToInt((BearUIManager.getInstance().mInf.GetGameScore()) * (float.Parse(VipManager.instance.getBuffScoreAdd().Substring(0,VipManager.instance.getBuffScoreAdd().Length-1))/100.0f));
			}
		}
		return vipAddScore;
		
	}


	/// <summary>
	/// The score is scaled by (1 + level/100) and (1 + scoreAdd), then floored, and the VIP bonus
	/// is added; that bonus is computed on the unscaled score. Score 1000, level 10, scoreAdd 0.05
	/// gives 1155, and a 20% buff adds 200 for 1355.
	/// </summary>
	void onShareClick()
	{
		Debug.Log("onshareClick");
		PlatformSDKManager.instance.aldeniaSdk.shareWechat(
			Mathf.FloorToInt((BearUIManager.getInstance().mInf.GetGameScore()) * (1.0f + ExpManager.self.curLevel / 100.0f) * (1.0f + FairyManager.self.scoreAdd))
			+ GetVipAddScore());
	}
	
	void onFriendClick()
	{
		PlatformSDKManager.instance.get360Rank();
	}
	
	
	/// <summary>
	/// Hides this panel and cancels pending invokes before opening the pet UI on the dropped egg's
	/// page. DontRequireReceiver keeps a missing handler from raising an error.
	/// </summary>
	void OnOpenEggClick()
	{
		OnMenu();
		CancelInvoke();
		UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
		UIManager.self.NewPetUI.SendMessage("showPageById", curDropEggId, SendMessageOptions.DontRequireReceiver);
	}
	void OnCloseEggGroup()
	{
		if (curDropEgg)Destroy(curDropEgg);
		curDropEgg = null;
		petEggGroup.SetActive(false);
	}
	
	
	
	/// <summary>
	/// Single PK and full coin or diamond entries both go back to the challenge UI and may push a
	/// jewel result or egg offer. Otherwise the event rank gets the ticket string, or the generic
	/// rank opens.
	/// </summary>
	void onRankClick()
	{
		if (ChallengeManger.self.IsSinglePK())
		{
			UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
			GameManager.self.OnMenu();
			UIManager.self.ShowPanel(UIManager.self.challengeNewUI, true);
			FairyManager.self.buyPetAfter = PushEggUIFrom.ChallengeUIAndMain;
			ShowJewelOrPetEgg();
		}
		else if (ChallengeManger.self.enterSignType == SignType.Full_Coin || ChallengeManger.self.enterSignType == SignType.Full_Diamond)
		{
			UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
			GameManager.self.OnMenu();
			UIManager.self.ShowPanel(UIManager.self.challengeNewUI, true);
			FairyManager.self.buyPetAfter = PushEggUIFrom.ChallengeUIAndMain;
			ShowJewelOrPetEgg();
		}
		else if (PlatformSDKManager.instance.aldeniaSdk.isJoinFIFA && !PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
		{
			
			PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "cp", "");
			
		}
		else
			SDKLinkUIManager.instance.showRank();

	}
	/// <summary>
	/// Counts for denominations 5, 15 and 30 of 2, 0 and 1 give "5_2,15_0,30_1".
	/// </summary>
	string getTicketStr ()
	{
		string sendStr = "";
		
		int ticket5 = ItemDropMgr.GetTicket(5);
		int ticket15 = ItemDropMgr.GetTicket(15);
		int ticket30 = ItemDropMgr.GetTicket(30);
		
		sendStr = "5_" + ticket5 
			+ ",15_" + ticket15
				+ ",30_" + ticket30;
		Debug.Log(sendStr);
		return sendStr;

	}
	
	/// <summary>
	/// True from ShowAnim until openAnimOver, so later calls to onBoxDownAnimOver do nothing.
	/// </summary>
	bool isBoxDown = true;
	
	private int rewardCount = 2;

	/// <summary>
	/// Starts the opening clip only while the box is still marked down.
	/// </summary>
	void onBoxDownAnimOver()
	{
		if(!isBoxDown)return;
		Debug.Log("onBoxDownAnimOver");
		StartCoroutine("openBoxAnim");
	}
	
	/// <summary>
	/// Waits the clip's own length, so showReward begins when "tanchu" ends.
	/// </summary>
	IEnumerator openBoxAnim()
	{
		goldBox.animation.Play("tanchu");
		yield return new WaitForSeconds(goldBox.animation["tanchu"].length);
		openAnimOver();
	}
	
	
	//打开宝箱动画结束
	void openAnimOver()
	{
		Debug.Log("AnimationOver.ShowReward.");
		isBoxDown = false;
		StartCoroutine("showReward");
	}
	
	
	/// <summary>
	/// With two slots, slot 0 tweens to x 145 and slot 1 to x -145. With three or more, slot 0
	/// stays centred, slot 1 goes to x 220 and every later slot to x -220. The box is hidden 0.1 s
	/// later.
	/// </summary>
	IEnumerator showReward()
	{
		for (int i = 0; i < rewardCount; i ++)
		{
			rewards[i].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			rewards[i].transform.localPosition = Vector3.zero;
		}
		for (int i = 0; i < rewardCount; i ++)
		{
			TweenScale.Begin(rewards[i], 0.3f, new Vector3(18.17946f, 0.66f, 19.0058f));
			if (rewardCount == 2)
			{
					TweenPosition.Begin(rewards[i], 0.3f, new Vector3(145f * (i == 0 ? 1 : -1), 0, 0));
			}
			else if (rewardCount >= 3)
			{
				if (i != 0)
					TweenPosition.Begin(rewards[i], 0.3f, new Vector3(220f * (i == 1 ? 1 : -1), 0, 0));
			}
			rewards[i].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			rewards[i].transform.localPosition = Vector3.zero;
		}
		
		yield return new WaitForSeconds(0.1f);
		goldBox.SetActive(false);
	}
	
	/// <summary>
	/// Data is "index|name": "1|reward_9_2" loads reward/reward_9_2 into slot 1. The as-cast leaves
	/// a null texture when the resource is not a Texture or is absent.
	/// </summary>
	IEnumerator loadRewardImg(string data)
	{
		string[] curData = data.Split('|');
		rewards[int.Parse (curData[0])].renderer.material.mainTexture = Resources.Load("reward/" + curData[1])as Texture;
		yield return 1;
	}
	
	/// <summary>
	/// Start runs once per instance, so the channel tweak is applied only once, not per showing.
	/// </summary>
	void Start()
	{
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
			SetTencentTVUI ();
		}

	}

	/// <summary>
	/// Turns off the coin and diamond buttons' colliders and hides their "add" children, so they no
	/// longer respond to taps.
	/// </summary>
	void SetTencentTVUI ()
	{
		coinBtn.GetComponent<BoxCollider>().enabled = false;
		diamondBtn.GetComponent<BoxCollider>().enabled = false;
		coinBtn.transform.FindChild("add").gameObject.SetActive(false);
		diamondBtn.transform.FindChild("add").gameObject.SetActive(false);
	}

	void OnUpgrade()
	{
		UIManager.self.ShowPanel(UIManager.self.UpgradeUI, true);
	}

	void onDetailClick()
	{
		UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
	}

	/// <summary>
	/// After a half-second delay it clears the previous egg and rolls a new one; -1 means nothing
	/// dropped. On a hit the egg is recorded and its first model is requested through a NetLoader
	/// on a new host object, and onGotEgg1Model continues.
	/// </summary>
	IEnumerator dropEgg()
	{
		yield return new WaitForSeconds(0.5f);
		if(curDropEgg != null)
		{
		    Destroy(curDropEgg);
		    curDropEgg = null;
		}
		
		DropPetEgg.type = ShowType.Rank; 
		int _curDropEggId = PetEggManager.GetInstance().dropPetEgg();  
		curDropEggId = _curDropEggId;
		
		if (curDropEggId != -1)
		{
			PetEggManager.GetInstance().onGotPetEgg(curDropEggId);
			PetEggNode eggData = PetEggManager.GetInstance().GetPetEgg(curDropEggId+"");
			
			Debug.Log("DropEgg,id:" + _curDropEggId);
			
			GameObject nullObj = new GameObject();
			nullObj.AddComponent<NetLoader>();
			nullObj.GetComponent<NetLoader>().getModel(eggData.egg1ModelId, eggData.petVersion, new LoadModelCallback(onGotEgg1Model));
		}
	}
	
	/// <summary>
	/// Parents the egg under petEggGroup on layer 10, shares it with the group's DropPetEgg, and
	/// tweens it from y 800 to y -40 over 0.3 s. The second model is then requested, and
	/// onGotNextModel destroys what it returns.
	/// </summary>
	public void onGotEgg1Model(string modelId, GameObject obj)
	{
		PetEggNode eggData = PetEggManager.GetInstance().GetPetEgg(curDropEggId+"");
		petTipLabel.text = "恭喜你获得[ff0000]"+eggData.name+"[-]宠物蛋!";
		UIManager.self.ShowPanel(UIManager.self.DropPetEggPanel1,true);
		curDropEgg = obj;
		
		petEggGroup.GetComponent<DropPetEgg>().curDropEgg = curDropEgg;
		petEggGroup.GetComponent<DropPetEgg>().curDropEggId = curDropEggId;

		curDropEgg.transform.parent = petEggGroup.transform;
		curDropEgg.transform.localEulerAngles = Vector3.zero;
		
		curDropEgg.transform.localScale = new Vector3(5.0f, 5.0f, 5.0f);
		curDropEgg.layer = 10;
		curDropEgg.transform.localPosition = new Vector3(0, 800f, -130f);
		TweenPosition.Begin(curDropEgg, 0.3f, new Vector3(0, -40f, -130f));
		
		if(curDropEggId==-1)return;
		GameObject nullObj = new GameObject();
		nullObj.AddComponent<NetLoader>();
		nullObj.GetComponent<NetLoader>().getModel(eggData.egg2ModelId, eggData.petVersion, new LoadModelCallback(onGotNextModel));
	}
	
	public void onGotNextModel(string id, GameObject obj)
	{
		Destroy(obj);
	}

	public void SendCardToServer()
	{
		PlatformSDKManager.instance.aldeniaSdk.getPuzzlePieceData();
	}

	public void UpdatePlayerData()
	{
	}
	
	/// <summary>
	/// Red envelopes are credited first so that setLabelValues, called below, shows the new total.
	/// </summary>
	void OnEnable()
	{
        PlayerData.self.AddRedEnvelope(BearUIManager.getInstance().mInf.GetGameRedEnvelope());

		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_yidong") 
		{
			saveBtn.SetActive(true);
			PaymentManagerDemo.instance.paymentSdk.stopPlayRec();
		}
		else
		{
			saveBtn.SetActive(false);
		}

		Debug.Log("Coin1"+PlayerData.Coin);
		if (ChallengeManger.self.enterSignType != SignType.NotJoin) 
		{
			restartLabel.text = "重新挑战";
			rankLabel.text = "PK赛";
		}
		else
		{
			restartLabel.text = "重新开始";
			rankLabel.text = "排行";
		}

		// Restores the transform cached in Awake.
		goldBox.transform.localScale = tempScale;
		goldBox.transform.localPosition = tempPos;

		Debug.Log("Coin2"+PlayerData.Coin);
		petEggGroup.SetActive(false);
		if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			PetEggManager.GetInstance().playedOnceGame();
		Debug.Log("Coin3"+PlayerData.Coin);
		shareBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.isShowShare);
		Debug.Log("Coin4"+PlayerData.Coin);
		if (shareBtn.activeSelf)
		{
			if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
				tiebaIcon.SetActive(true);
			else
				tiebaIcon.SetActive(false);
		}
		Debug.Log("Coin5"+PlayerData.Coin);
		// The upgrade button shows exactly when share does not, except that one channel forces
		// share on and upgrade off.
		upgradeBtn.SetActive(!PlatformSDKManager.instance.aldeniaSdk.isShowShare);

		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
		{
			shareBtn.SetActive(true);
			upgradeBtn.SetActive(false);
		}

		Debug.Log("Coin6"+PlayerData.Coin);
		// Slots are parked off-screen at x 2000 until showReward pulls them to the centre.
		foreach (GameObject obj in rewards){
			obj.transform.localPosition = new Vector3(2000, 0, 0);

		}
		foreach (UILabel lab in rewardLabels){
			lab.text = "";
		}
		
		Debug.Log("Coin7"+PlayerData.Coin);
		setLabelValues();
		Debug.Log("Coin8"+PlayerData.Coin);
		getDropItems();			//如果没打开新宝箱也会到这里
		Debug.Log("Coin9"+PlayerData.Coin);
		if (PlatformSDKManager.instance.aldeniaSdk.IsShowSmallAmountGift (4)) {
			UIManager.self.ShowPanel (UIManager.self.LimitGiftUI, true);
		}
		DoubleGiftBoxManager.Instance.TryShow (GiftPushPageId.结算界面);

	}
	
	/// <summary>
	/// A buff such as "15%" becomes 0.15 for SetVipOwnBox, which is skipped in rank-PK mode;
	/// OpenBox then receives this panel.
	/// </summary>
	void getDropItems()
	{
		if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
			Debug.Log("VipManager.instance: " + VipManager.instance.getBuffChestProbability());
			if (VipManager.instance.getBuffChestProbability().Contains ("%"))
				ItemDropMgr.SetVipOwnBox (float.Parse (VipManager.instance.getBuffChestProbability ().Substring (0, VipManager.instance.getBuffChestProbability ().Length - 1)) / 100.0f);
		}
		ItemDropMgr.OpenBox(this);
	}
	
	/// <summary>
	/// Refreshes labels, shows the box and rewinds its drop tween, so the box sequence can run
	/// again for this set of rewards.
	/// </summary>
	public void ShowAnim(int[][] iconArr, string[] tipArr)
	{
		setLabelValues();
		goldBox.SetActive(true);
		isBoxDown = true;
		goldBox.GetComponent<TweenPosition>().ResetToBeginning();
		goldBox.GetComponent<TweenPosition>().enabled = true;
		int[] data = null;
		rewardCount = 3;
		rewardCount = iconArr.Length;
		for (int i = 0; i < iconArr.Length; i++)
		{
			
			data = iconArr[i];
			// The image key is type + 1, so type 8 gives "9".
			string imgre = (data[0] + 1) + "";
			if(imgre == "9"){//临时用来处理问题，国庆节活动兑换码可见该物品。
				// Under 300 gives _1, 301 to 499 gives _2, and anything else, including exactly
				// 300, gives _3.
				if(data[1]<300)imgre+="_1";
				else if(data[1]>300 && data[1]<500)imgre+="_2";
				else imgre+="_3";
			}else if(imgre == "13"){
				imgre = imgre +"_"+ ItemDropMgr.curActId;
			}
			rewards[i].GetComponent<ItemTipProperty>().type = data[0];
			// The string overload passes a single argument, so index and name travel packed as
			// "i|reward_key".
			StartCoroutine("loadRewardImg",i+"|reward_"+imgre);
			rewardLabels[i].text = "x" + data[1];
		}
		if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			StartCoroutine(dropEgg());
	}
	
	void setLabelValues()
	{
		puzzlelabel.text = getCardCount() + "";
		peachlabel.text = ItemDropMgr.GetPeach() + "";
		melonlabel.text = ItemDropMgr.GetMelon() + "";
        redlabel.text = PlayerData.self.GetRedEnvelope() + "";
	}

	/// <summary>
	/// Counts distinct owned cards over four stars by four slots, giving 0 to 16.
	/// </summary>
	int getCardCount()
	{
		int result = 0;
		for (int star = 0; star < 4; star ++)
		{
			for (int i = 0; i < 4; i ++)
			{
				if (ItemDropMgr.GetCard(star, i) > 0)
					result ++;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Only waits one second.
	/// </summary>
	IEnumerator ShowAwardPuzzle()
	{
		yield return new WaitForSeconds(1.0f);
	}

	/// <summary>
	/// Clears the award caption after two seconds, then starts ChangeMission.
	/// </summary>
	IEnumerator GetAward ()
	{
		Debug.Log("Get Award");
		yield return new WaitForSeconds(2.0f);
		award.text = "";
		StartCoroutine("ChangeMission");
	}
	
	/// <summary>
	/// Advances the mission, then slides the three rows left off-screen at 0.5 s intervals. Each
	/// row is refilled and slides in from the right to x -150, and the award caption is set last,
	/// about three seconds in.
	/// </summary>
	IEnumerator ChangeMission()
	{
		MissionManager.self.GotoNextMission();
		curMission = MissionManager.self.curMission;
		
		TweenPosition.Begin(mission1, 0.6f, new Vector3(-Screen.width - 200, mission1.transform.localPosition.y, 0));
		yield return new WaitForSeconds(0.5f);
		TweenPosition.Begin(mission2, 0.6f, new Vector3(-Screen.width - 200, mission2.transform.localPosition.y, 0));
		yield return new WaitForSeconds(0.5f);
		TweenPosition.Begin(mission3, 0.6f, new Vector3(-Screen.width - 200, mission3.transform.localPosition.y, 0));
		yield return new WaitForSeconds(0.5f);
		UpdateMissionInfo(mission1, 0);
		mission1.transform.localPosition = new Vector3(Screen.width + 200, mission1.transform.localPosition.y, 0);
		TweenPosition.Begin(mission1, 0.6f, new Vector3(-150, mission1.transform.localPosition.y, 0));
		yield return new WaitForSeconds(0.5f);
		UpdateMissionInfo(mission2, 1);
		mission2.transform.localPosition = new Vector3(Screen.width + 200, mission2.transform.localPosition.y, 0);
		TweenPosition.Begin(mission2, 0.6f, new Vector3(-150, mission2.transform.localPosition.y, 0));
		yield return new WaitForSeconds(0.5f);
		UpdateMissionInfo(mission3, 2);
		mission3.transform.localPosition = new Vector3(Screen.width + 200, mission3.transform.localPosition.y, 0);
		TweenPosition.Begin(mission3, 0.6f, new Vector3(-150, mission3.transform.localPosition.y, 0));
		yield return new WaitForSeconds(0.5f);
		award.text = "奖励:" + curMission.awardDetail;
	}
	
	/// <summary>
	/// Requires curMission with at least three missions. Sprite "7" marks a complete mission and
	/// "6" an incomplete one, which also clears allcomplete.
	/// </summary>
	void UpdateMissionInfo(GameObject missionUI, int id)
	{
		missionUI.transform.FindChild("detail").GetComponent<UILabel>().text = curMission.missions[id].detail;
		UISprite icon = missionUI.transform.FindChild("icon").GetComponent<UISprite>();
		if(curMission.missions[id].isComplete)
		{
			icon.spriteName = "7";
		}
		else
		{
			allcomplete = false;
			icon.spriteName = "6";
		}
	}
	
	/// <summary>
	/// Ignored until the three-second timer has finished. A non-challenge run restarts; challenge
	/// runs go to the menu with the main-screen egg push.
	/// </summary>
	void OnClose()
	{
		if(scoreBoardShowOver){

			if (ChallengeManger.self.enterSignType == SignType.NotJoin) 
			{
				OnRestart();	
			}
			else
			{
				OnMenu();
				FairyManager.self.buyPetAfter = PushEggUIFrom.OnMain;
				ShowJewelOrPetEgg();
			}

		}	
		
	}

	/// <summary>
	/// Hides this panel, returns the game to the menu and cancels pending invokes.
	/// </summary>
	void OnMenu()
	{
		UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu();
		CancelInvoke();
	}

	void ShowRoleUI(int roleId)
	{
		RoleUI.self.curRoleId = roleId;
		
		GameManager.self.OnMenu();
		UIManager.self.MainUI.SendMessage("OnShop");
	}

	/// <summary>
	/// Single PK reopens the challenge UI; full coin or diamond entries replay directly. Other runs
	/// set the IsFromScoreUI preference and, if role switching is on, move to the next locked role
	/// before opening the shop.
	/// </summary>
	void OnRestart()
	{
		UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
		GameManager.self.OnMenu();

		if (ChallengeManger.self.IsSinglePK()) 
		{
			UIManager.self.ShowPanel(UIManager.self.challengeNewUI, true);
			FairyManager.self.buyPetAfter = PushEggUIFrom.ChallengeUIAndMain;
			ShowJewelOrPetEgg();
		}
		else if (ChallengeManger.self.enterSignType == SignType.Full_Coin || ChallengeManger.self.enterSignType == SignType.Full_Diamond) 
		{
			UIManager.self.MainUI.SendMessage("OnPlay");
		}
		else
		{
			PlayerPrefs.SetInt("IsFromScoreUI", 1);

			if(PlatformSDKManager.instance.aldeniaSdk.isOpenSwitchRole)
			{
				RoleUI.self.curRoleId = RoleManager.self.GetNextLockId(RoleUI.self.curRoleId); 
			}
			UIManager.self.MainUI.SendMessage("OnShop");

		}
		CancelInvoke();

	}

	/// <summary>
	/// A pending jewel result takes priority. Otherwise the egg push appears only if some special
	/// pet is still missing and the SDK allows it.
	/// </summary>
	public void ShowJewelOrPetEgg()
	{
		if(JewelManager.instance.isShowJewelResultUI)
		{
			JewelManager.instance.jewelImpl.OpenJewelResultUI();
		}
		else if(!PetEggManager.GetInstance().IsGetAllSpecialPet() && PlatformSDKManager.instance.aldeniaSdk.IsShowPetEggPushUI())
		{
			UIManager.self.ShowPanel(UIManager.self.PushEggPanelUI,true);
		}
	}

	public void SavePlayRes()
	{
		PaymentManagerDemo.instance.paymentSdk.savePlayRec();
	}

	/// <summary>
	/// Public and set by Update.
	/// </summary>
	public bool scoreBoardShowOver = false;
	float t = 0;

}
