/*
 * Runs a panel with four single-player entry groups, two paid in coins and two in diamonds. On
 * enable it shows placeholder counts, clears isGotData, asks ChallengeManger for sign data and
 * fills every group from ChallengeManger's current fields. Clicks are ignored until refresh has
 * set isGotData. A click then either opens the role screen for a group already joined, opens a
 * lack-of-funds dialog wired to DoPaymentAtChallenge, or calls onPayEquips with a per-group id.
 * The four *EnterSuccess methods record the join and open the role screen.
 */
using UnityEngine;

public class SingleChoseUI : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so it stays null until an instance has awoken, and a later Awake replaces
	/// it.
	/// </summary>
	public static SingleChoseUI self;
	
	public UILabel coin1JoinFeeLabel;
	public UILabel diamond1JoinFeeLabel;
	
	public UILabel coin2JoinFeeLabel;
	public UILabel diamond2JoinFeeLabel;
	
	public UILabel coin1HaveJoinLabel;
	public UILabel diamond1HaveJoinLabel;
	
	public UILabel coin2HaveJoinLabel;
	public UILabel diamond2HaveJoinLabel;
	
	public GameObject coin1;
	public GameObject coin2;
	public GameObject diamond1;
	public GameObject diamond2;
	
	public UISprite coin1RewardSprite;
	public UISprite coin2RewardSprite;
	public UISprite diamond1RewardSprite;
	public UISprite diamond2RewardSprite;
	
	public UILabel coin1RewardLabel;
	public UILabel coin2RewardLabel;
	public UILabel diamond1RewardLabel;
	public UILabel diamond2RewardLabel;
	
	public UISprite coin1ButtonBack;
	public UISprite coin2ButtonBack;
	public UISprite diamond1ButtonBack;
	public UISprite diamond2ButtonBack;
	
	public UILabel jifenLabel1;
	public UILabel jifenLabel2;
	public UILabel jifenLabel3;
	public UILabel jifenLabel4;
	

	public UILabel pk1NumLabel;
	public UILabel pk2NumLabel;
	public UILabel pk3NumLabel;
	public UILabel pk4NumLabel;

	/// <summary>
	/// False from each OnEnable until refresh runs, and OnEnterClick refuses to act while it is
	/// false.
	/// </summary>
	private bool isGotData = false;
	private void Awake() {
		self = this;
	}
	
	/// <summary>
	/// Runs each time the panel is shown, so the counts and the data flag are reset on every show,
	/// not only the first.
	/// </summary>
	public void OnEnable() {
		pk1NumLabel.text = "获取中";
		pk2NumLabel.text = "获取中";
		pk3NumLabel.text = "获取中";
		pk4NumLabel.text = "获取中";
		isGotData = false;
		// Only the request is started here. SetJoinLabel below runs at once with whatever
		// ChallengeManger holds now, and the counts wait for refresh.
		ChallengeManger.self.GetSignData();
		SetJoinLabel();
	}

	/// <summary>
	/// Sets the flag before writing the labels, so clicks are accepted from this point. Each count
	/// is turned into text by concatenating it onto an empty string.
	/// </summary>
	public void refresh(){
		isGotData = true;
		pk1NumLabel.text = ""+ChallengeManger.self.serverSignInfo.pk1JoinNum;
		pk2NumLabel.text = ""+ChallengeManger.self.serverSignInfo.pk2JoinNum;
		pk3NumLabel.text = ""+ChallengeManger.self.serverSignInfo.pk3JoinNum;
		pk4NumLabel.text = ""+ChallengeManger.self.serverSignInfo.pk4JoinNum;
	}
	
    /// <summary>
    /// Each of the four blocks follows one pattern. A joined group gets the joined button sprite,
    /// shows its joined label and hides its currency icon and fee. Otherwise the other sprite is
    /// used and the fee is shown as "x" plus the fee plus a suffix. The group's reward sprite and
    /// count are then set.
    /// </summary>
    private void SetJoinLabel() {
    	Debug.Log("SetJoinLabel");
    	jifenLabel1.text = "x" + ChallengeManger.self.singleCoin1ScoreList;
        jifenLabel2.text = "x" + ChallengeManger.self.singleCoin2ScoreList;
        jifenLabel3.text = "x" + ChallengeManger.self.singleDiamond1ScoreList;
        jifenLabel4.text = "x" + ChallengeManger.self.singleDiamond2ScoreList;
        
        // A group counts as joined when its sign-type field equals that group's own SignType
        // value. Any other value is treated as not joined.
        if(ChallengeManger.self.SingleCoin1SignType == SignType.Single_Coin1) {
        	coin1ButtonBack.spriteName = "afterlananniu";
	    	// MarkAsChanged follows every spriteName change, so the new sprite is applied to the
	    	// widget.
	    	coin1ButtonBack.MarkAsChanged();
        	coin1HaveJoinLabel.gameObject.SetActive(true);
        	coin1.SetActive(false);
        	coin1JoinFeeLabel.gameObject.SetActive(false);
        }else {
        	coin1ButtonBack.spriteName = "201406191733";
	    	coin1ButtonBack.MarkAsChanged();
        	coin1HaveJoinLabel.gameObject.SetActive(false);
        	coin1.SetActive(true);
        	coin1JoinFeeLabel.gameObject.SetActive(true);
        	coin1JoinFeeLabel.text = "x" + ChallengeManger.self.singleCoin1JoinFee + "进入";
        }
        // Only the first comma-separated entry of the reward string is used. For "7,3" the lookup
        // key becomes "1_7". The returned array holds the sprite name at index 0 and the count
        // text at index 1.
        string tStr = ChallengeManger.self.singleCoin1Reward;
        string[] valueArr = tStr.Split(',');
        if(valueArr.Length == 0) return;
        string[] spriteInfo = ChallengeManger.self.getAwardSpriteName("1_"+valueArr[0]);
        coin1RewardSprite.spriteName = spriteInfo[0];
        coin1RewardSprite.MarkAsChanged();
        coin1RewardLabel.text = "x" + spriteInfo[1];
        
        
        
        
        if(ChallengeManger.self.SingleCoin2SignType == SignType.Single_Coin2) {
        	coin2ButtonBack.spriteName = "afterlananniu";
        	coin2ButtonBack.MarkAsChanged();
        	coin2HaveJoinLabel.gameObject.SetActive(true);
        	coin2.SetActive(false);
        	coin2JoinFeeLabel.gameObject.SetActive(false);
        }else {
        	coin2ButtonBack.spriteName = "201406191733";
        	coin2ButtonBack.MarkAsChanged();
        	coin2HaveJoinLabel.gameObject.SetActive(false);
        	coin2.SetActive(true);
        	coin2JoinFeeLabel.gameObject.SetActive(true);
        	coin2JoinFeeLabel.text = "x" + ChallengeManger.self.singleCoin2JoinFee + "进入";
        }
        // This variable and the two after it are reused for the second coin group, and again for
        // both diamond groups.
        tStr = ChallengeManger.self.singleCoin2Reward;
        valueArr = tStr.Split(',');
        if(valueArr.Length == 0) return;
        spriteInfo = ChallengeManger.self.getAwardSpriteName("1_" + valueArr[0]);
        coin2RewardSprite.spriteName = spriteInfo[0];
        coin2RewardSprite.MarkAsChanged();
        coin2RewardLabel.text = "x" + spriteInfo[1];
        
        
        
        
        if(ChallengeManger.self.SingleDiamond1SignType == SignType.Single_Diamond1) {
        	diamond1ButtonBack.spriteName = "afterlananniu";
        	diamond1ButtonBack.MarkAsChanged();
        	diamond1ButtonBack.MarkAsChanged();
        	diamond1HaveJoinLabel.gameObject.SetActive(true);
        	diamond1.SetActive(false);
        	diamond1JoinFeeLabel.gameObject.SetActive(false);
        }else {
        	diamond1ButtonBack.spriteName = "201406191733";
        	diamond1ButtonBack.MarkAsChanged();
        	diamond1HaveJoinLabel.gameObject.SetActive(false);
        	diamond1.SetActive(true);
        	diamond1JoinFeeLabel.gameObject.SetActive(true);
        	diamond1JoinFeeLabel.text = "x" + ChallengeManger.self.singleDiamond1JoinFee + "进入";
        }
        tStr = ChallengeManger.self.singleDiamond1Reward;
        valueArr = tStr.Split(',');
        if(valueArr.Length == 0) return;
        spriteInfo = ChallengeManger.self.getAwardSpriteName("1_" + valueArr[0]);
        diamond1RewardSprite.spriteName = spriteInfo[0];
        diamond1RewardSprite.MarkAsChanged();
        diamond1RewardLabel.text = "x" + spriteInfo[1];
        
        
        
        
        if(ChallengeManger.self.SingleDiamond2SignType == SignType.Single_Diamond2) {
        	diamond2ButtonBack.spriteName = "afterlananniu";
        	diamond2ButtonBack.MarkAsChanged();
        	diamond2HaveJoinLabel.gameObject.SetActive(true);
        	diamond2.SetActive(false);
        	diamond2JoinFeeLabel.gameObject.SetActive(false);
        }else {
        	diamond2ButtonBack.spriteName = "201406191733";
        	diamond2ButtonBack.MarkAsChanged();
        	diamond2HaveJoinLabel.gameObject.SetActive(false);
        	diamond2.SetActive(true);
        	diamond2JoinFeeLabel.gameObject.SetActive(true);
        	diamond2JoinFeeLabel.text = "x" + ChallengeManger.self.singleDiamond2JoinFee + "进入";
        }
        tStr = ChallengeManger.self.singleDiamond2Reward;
        valueArr = tStr.Split(',');
        if(valueArr.Length == 0) return;
        spriteInfo = ChallengeManger.self.getAwardSpriteName("1_" + valueArr[0]);
        diamond2RewardSprite.spriteName = spriteInfo[0];
        diamond2RewardSprite.MarkAsChanged();
        diamond2RewardLabel.text = "x" + spriteInfo[1];
    }
    
    /// <summary>
    /// The group is picked from the clicked object's parent name. These four literals must match
    /// the scene hierarchy exactly, or the click does nothing.
    /// </summary>
    void OnEnterClick(GameObject obj) {
    	// Before data has arrived, a click restarts the whole fetch through OnEnable, resetting
    	// the labels, and is otherwise dropped.
    	if(!isGotData){
    		OnEnable();
    		return;
    	}
    	if(obj.transform.parent.name == "GroupCoin1") {
    		// enterSignType is set before any check, so it is set even when the player cannot pay
    		// and the dialog opens instead.
    		ChallengeManger.self.enterSignType = SignType.Single_Coin1;
    		if(ChallengeManger.self.SingleCoin1SignType == SignType.Single_Coin1) {
    			EnterChoseRoleUI();
    		}else {
				// The comparison is strict, so a balance equal to the fee is enough. With a fee of
				// 100 and 100 coins, the code goes on to onPayEquips(403,false).
				if(ChallengeManger.self.singleCoin1JoinFee > PlayerData.Coin) {
	                // The channel symbol only chooses the tip id, 32 or 26. The same id goes to
	                // PayTip and to the dialog. Coin groups pass 2 as the last argument and
	                // diamond groups pass 1.
	                if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM"){
	                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(32), 32, DoPaymentAtChallenge, BuyType.None,2);
	                }else{
	                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(26), 26, DoPaymentAtChallenge, BuyType.None,2);
	                }
	                return;
				}
				else PaymentManagerDemo.instance.onPayEquips(403,false);
    		}
    	} else if(obj.transform.parent.name == "GroupCoin2") {
    		ChallengeManger.self.enterSignType = SignType.Single_Coin2;
    		if(ChallengeManger.self.SingleCoin2SignType == SignType.Single_Coin2) {
    			EnterChoseRoleUI();
    		}else {
				if(ChallengeManger.self.singleCoin2JoinFee > PlayerData.Coin) {
	                if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM"){
	                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(32), 32, DoPaymentAtChallenge, BuyType.None,2);
	                }else{
	                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(26), 26, DoPaymentAtChallenge, BuyType.None,2);
	                }
	                return;
				}
				else PaymentManagerDemo.instance.onPayEquips(404,false);
    		}
    	} else if(obj.transform.parent.name == "GroupDiamond1") {
    		ChallengeManger.self.enterSignType = SignType.Single_Diamond1;
    		if(ChallengeManger.self.SingleDiamond1SignType == SignType.Single_Diamond1) {
    			EnterChoseRoleUI();
    		}else {
				// Diamond groups check PlayerData.Diamond rather than Coin. They use tip 17
				// whatever the channel symbol is.
				if(ChallengeManger.self.singleDiamond1JoinFee > PlayerData.Diamond) {
		            UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(17), 17, DoPaymentAtChallenge, BuyType.None, 1);
		            return;
		        }
		        PaymentManagerDemo.instance.onPayEquips(405,false);
    		}
    	} else if(obj.transform.parent.name == "GroupDiamond2") {
    		ChallengeManger.self.enterSignType = SignType.Single_Diamond2;
    		if(ChallengeManger.self.SingleDiamond2SignType == SignType.Single_Diamond2) {
    			EnterChoseRoleUI();
    		}else {
				if(ChallengeManger.self.singleDiamond2JoinFee > PlayerData.Diamond) {
		            UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(17), 17, DoPaymentAtChallenge, BuyType.None, 1);
		            return;
		        }
		        PaymentManagerDemo.instance.onPayEquips(406,false);
    		}
    	}
    }
    
    /// <summary>
    /// Called back by the lack-of-funds dialog with its id as a string. int.Parse throws on
    /// non-numeric text. The payment result is routed to PaymentManagerDemo's onPaymentResult, not
    /// back to this panel.
    /// </summary>
    public void DoPaymentAtChallenge(string id) {
        int id2 = int.Parse(id);
        PaymentManagerDemo.instance.paymentSdk.startPayment(id2, PaymentManagerDemo.instance.onPaymentResult);
    }
    
    /// <summary>
    /// Records the join first and then opens the role screen, so the group shows as joined the next
    /// time SetJoinLabel runs.
    /// </summary>
    public void Coin1EnterSuccess(int diamandNum) {
    	ChallengeManger.self.SetSingleTypeInfoAfterSignSuccess(SignType.Single_Coin1);
    	EnterChoseRoleUI();
    	
    }
    
    public void Coin2EnterSuccess(int diamandNum) {
    	ChallengeManger.self.SetSingleTypeInfoAfterSignSuccess(SignType.Single_Coin2);
    	EnterChoseRoleUI();
    }
    
    public void Dianmond1EnterSuccess(int diamandNum) {
    	ChallengeManger.self.SetSingleTypeInfoAfterSignSuccess(SignType.Single_Diamond1);
    	EnterChoseRoleUI();
    }
    
    public void Dianmond2EnterSuccess(int diamandNum) {
    	ChallengeManger.self.SetSingleTypeInfoAfterSignSuccess(SignType.Single_Diamond2);
    	EnterChoseRoleUI();
    }
    
    /// <summary>
    /// DontRequireReceiver means a MainUI without an OnShop method raises no error. The MainUI null
    /// check only guards against a missing MainUI object. ShowPanel is then called with false for
    /// firstUI, choseUI and this panel, in that order.
    /// </summary>
    void EnterChoseRoleUI() {
    	if(UIManager.self.MainUI != null)
	        UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
        UIManager.self.ShowPanel(UIManager.self.firstUI, false);
        UIManager.self.ShowPanel(UIManager.self.choseUI, false);
        UIManager.self.ShowPanel(this.gameObject, false);
    }
    
    void OnClose() {
    	UIManager.self.ShowPanel(this.gameObject, false);
    }
    
    void OnScore() {
        // The ticket string built below is passed as the first argument, followed by the "pkscore"
        // key and an empty string.
        PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "pkscore", "");
    }
    
    /// <summary>
    /// Builds a fixed three-entry string from ticket counts for 5, 15 and 30. Counts of 2, 0 and 1
    /// give "5_2,15_0,30_1".
    /// </summary>
    string getTicketStr() {
        string tStr = "";
        int propNum1 = ItemDropMgr.GetTicket(5);
        int propNum2 = ItemDropMgr.GetTicket(15);
        int propNum3 = ItemDropMgr.GetTicket(30);
        tStr = "5_" + propNum1 + ",15_" + propNum2 + ",30_" + propNum3;
        return tStr;
    }
}



/// <summary>
/// Plain data holder with field defaults. imageIndex starts at 1 while the other numbers start at
/// 0.
/// </summary>
public class SinglePKInfo{
	
	public int msgId = 0;
	public string nickName = "";
	public int score = 0;
	public int imageIndex = 1;
}
