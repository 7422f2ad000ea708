using UnityEngine;

/// <summary>
/// The challenge screen (UIManager.challengeNewUI), opened by MainUI.OnChallengeClick once the
/// player has a nickname: the coin and diamond group PKs and the first coin and diamond single
/// PKs, with their sign-up counts and fees.
/// A group PK signs up with the server first (ChallengeManger.PkBaomin); the reply names the
/// group and its ranking, then the fee is paid (402 coin, 401 diamond) and the run starts from
/// the role screen. A group already joined in the current match starts without a fee.
/// A single PK pays its fee first (403 coin, 405 diamond); VsUI finds the rival when the run
/// starts.
/// </summary>
public class ChallengeNewUI : MonoBehaviour {

	public static ChallengeNewUI self;

	/// <summary>
	/// False while a group sign-up waits for the server; the SDK's reply sets it back.
	/// </summary>
	public bool isClickable = true;
	/// <summary>
	/// Time.time of the last group sign-up request. The SDK drops replies that come 10 s or more
	/// after it.
	/// </summary>
	public float restrictTime = 0;

	public UILabel fullCoinNumLabel;
	public UILabel fullDiamondNumLabel;
	public UILabel coin1NumLabel;
	public UILabel diamond1NumLabel;

	public UILabel fullCoinFeeLabel;
	public UILabel fullDiamondFeeLabel;
	public UILabel coin1FeeLabel;
	public UILabel diamond1FeeLabel;

	private bool isGotData = false;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Each opening asks for the sign-up counts again; until they arrive a click only repeats the
	/// request.
	/// </summary>
	void OnEnable()
	{
		isClickable = true;
		isGotData = false;
		fullCoinNumLabel.text = "获取中";
		fullDiamondNumLabel.text = "获取中";
		coin1NumLabel.text = "获取中";
		diamond1NumLabel.text = "获取中";
		ChallengeManger.self.GetSignData();
		SetJoinLabel();
	}

	/// <summary>
	/// With no reply inside the SDK's 10 s window the sign-up buttons work again.
	/// </summary>
	void Update()
	{
		if (!isClickable && Time.time - restrictTime >= 10f)
			isClickable = true;
	}

	/// <summary>
	/// The sign-up counts arrived (ChallengeManger.RefreshSignData). A match id other than the one
	/// the group sign-ups were made in means that match is over, so they are cleared.
	/// </summary>
	public void refresh()
	{
		isGotData = true;
		SignInfo info = ChallengeManger.self.serverSignInfo;
		if ((ChallengeManger.self.FullCoinSignType != SignType.NotJoin || ChallengeManger.self.FullDiamondSignType != SignType.NotJoin)
			&& info.matchId != ChallengeManger.self.LastMatchId)
		{
			ChallengeManger.self.ResetJoin();
		}
		fullCoinNumLabel.text = "" + info.fullCoinJoinNum;
		fullDiamondNumLabel.text = "" + info.fullDiamondJoinNum;
		coin1NumLabel.text = "" + info.pk1JoinNum;
		diamond1NumLabel.text = "" + info.pk3JoinNum;
		SetJoinLabel();
	}

	/// <summary>
	/// A joined entry reads "已报名"; the others show their fee.
	/// </summary>
	void SetJoinLabel()
	{
		ChallengeManger cm = ChallengeManger.self;
		fullCoinFeeLabel.text = cm.FullCoinSignType == SignType.Full_Coin ? "已报名" : "x" + cm.fullCoinJoinFee;
		fullDiamondFeeLabel.text = cm.FullDiamondSignType == SignType.Full_Diamond ? "已报名" : "x" + cm.fullDiamondJoinFee;
		coin1FeeLabel.text = cm.SingleCoin1SignType == SignType.Single_Coin1 ? "已报名" : "x" + cm.singleCoin1JoinFee;
		diamond1FeeLabel.text = cm.SingleDiamond1SignType == SignType.Single_Diamond1 ? "已报名" : "x" + cm.singleDiamond1JoinFee;
	}

	void OnFullCoinClick()
	{
		SignUpGroup(SignType.Full_Coin);
	}

	void OnFullDiamondClick()
	{
		SignUpGroup(SignType.Full_Diamond);
	}

	/// <summary>
	/// Sends the group sign-up; refreshAfterGetBaominData goes on when the reply arrives.
	/// </summary>
	void SignUpGroup(SignType signType)
	{
		if (!isClickable)
			return;
		if (!isGotData)
		{
			OnEnable();
			return;
		}
		ChallengeManger.self.enterSignType = signType;
		isClickable = false;
		restrictTime = Time.time;
		ChallengeManger.self.PkBaomin(((int)signType).ToString());
	}

	/// <summary>
	/// The server placed the player in a group (ChallengeManger.serverSignType, severGroupId and
	/// the group's ranking are set). A group already joined is entered at once; otherwise its fee
	/// is asked for, or a top-up is offered when the player is short (the same offers as
	/// SingleChoseUI). A reply that comes after the screen was closed asks for no fee.
	/// </summary>
	public void refreshAfterGetBaominData()
	{
		if (!gameObject.activeInHierarchy)
			return;
		ChallengeManger cm = ChallengeManger.self;
		SignType signType = cm.serverSignType;
		cm.enterSignType = signType;
		if (signType == SignType.Full_Coin)
		{
			if (cm.FullCoinSignType == SignType.Full_Coin)
			{
				EnterGroup(signType);
			}
			else if (cm.fullCoinJoinFee > PlayerData.Coin)
			{
				int chargeId = PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM" ? 32 : 26;
				UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(chargeId), chargeId, DoPaymentAtChallenge, BuyType.None, 2);
			}
			else
			{
				PaymentManagerDemo.instance.onPayEquips(402, false);
			}
		}
		else if (signType == SignType.Full_Diamond)
		{
			if (cm.FullDiamondSignType == SignType.Full_Diamond)
			{
				EnterGroup(signType);
			}
			else if (cm.fullDiamondJoinFee > PlayerData.Diamond)
			{
				UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(17), 17, DoPaymentAtChallenge, BuyType.None, 1);
			}
			else
			{
				PaymentManagerDemo.instance.onPayEquips(401, false);
			}
		}
	}

	/// <summary>
	/// The diamond group fee was paid (401): the sign-up is kept for this match and the run starts.
	/// </summary>
	public void DiamondEnterSuccess(int diamandNum)
	{
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(401, diamandNum, CostType.Diamond, 0, 401);
		ChallengeManger.self.LastMatchId = ChallengeManger.self.serverSignInfo.matchId;
		ChallengeManger.self.SetfullDiamondJoinTypeInfoAfterSignSuccess();
		EnterGroup(SignType.Full_Diamond);
	}

	/// <summary>
	/// The coin group fee was paid (402).
	/// </summary>
	public void CoinEnterSuccess(int coinNum)
	{
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(402, coinNum, CostType.Coin, 0, 402);
		ChallengeManger.self.LastMatchId = ChallengeManger.self.serverSignInfo.matchId;
		ChallengeManger.self.SetfullCoinJoinTypeInfoAfterSignSuccess();
		EnterGroup(SignType.Full_Coin);
	}

	/// <summary>
	/// Runs of a group PK use its group and its best score so far (BaseSDK.submitChallengeScore
	/// sends only better scores).
	/// </summary>
	void EnterGroup(SignType signType)
	{
		ChallengeManger cm = ChallengeManger.self;
		cm.enterSignType = signType;
		if (signType == SignType.Full_Coin)
		{
			ChallengeManger.groupId = cm.FullCoinGroupId;
			ChallengeManger.highScore = cm.FullCoinHighScore;
		}
		else
		{
			ChallengeManger.groupId = cm.FullDiamondGroupId;
			ChallengeManger.highScore = cm.FullDiamondHighScore;
		}
		SetJoinLabel();
		EnterChoseRoleUI();
	}

	void OnSingleCoinClick()
	{
		EnterSingle(SignType.Single_Coin1);
	}

	void OnSingleDiamondClick()
	{
		EnterSingle(SignType.Single_Diamond1);
	}

	/// <summary>
	/// As SingleChoseUI.OnEnterClick: a single PK already paid for is entered again without a fee.
	/// </summary>
	void EnterSingle(SignType signType)
	{
		if (!isGotData)
		{
			OnEnable();
			return;
		}
		ChallengeManger cm = ChallengeManger.self;
		cm.enterSignType = signType;
		if (signType == SignType.Single_Coin1)
		{
			if (cm.SingleCoin1SignType == SignType.Single_Coin1)
			{
				EnterChoseRoleUI();
			}
			else if (cm.singleCoin1JoinFee > PlayerData.Coin)
			{
				int chargeId = PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM" ? 32 : 26;
				UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(chargeId), chargeId, DoPaymentAtChallenge, BuyType.None, 2);
			}
			else
			{
				PaymentManagerDemo.instance.onPayEquips(403, false);
			}
		}
		else if (signType == SignType.Single_Diamond1)
		{
			if (cm.SingleDiamond1SignType == SignType.Single_Diamond1)
			{
				EnterChoseRoleUI();
			}
			else if (cm.singleDiamond1JoinFee > PlayerData.Diamond)
			{
				UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(17), 17, DoPaymentAtChallenge, BuyType.None, 1);
			}
			else
			{
				PaymentManagerDemo.instance.onPayEquips(405, false);
			}
		}
	}

	/// <summary>
	/// The coin single PK fee was paid (403).
	/// </summary>
	public void Coin1EnterSuccess(int coinNum)
	{
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(403, coinNum, CostType.Coin, 0, 403);
		ChallengeManger.self.SetSingleTypeInfoAfterSignSuccess(SignType.Single_Coin1);
		SetJoinLabel();
		EnterChoseRoleUI();
	}

	/// <summary>
	/// The diamond single PK fee was paid (405).
	/// </summary>
	public void Dianmond1EnterSuccess(int diamandNum)
	{
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(405, diamandNum, CostType.Diamond, 0, 405);
		ChallengeManger.self.SetSingleTypeInfoAfterSignSuccess(SignType.Single_Diamond1);
		SetJoinLabel();
		EnterChoseRoleUI();
	}

	public void DoPaymentAtChallenge(string id)
	{
		PaymentManagerDemo.instance.paymentSdk.startPayment(int.Parse(id), PaymentManagerDemo.instance.onPaymentResult);
	}

	void OnFullCoinRankClick()
	{
		ShowGroupRank(SignType.Full_Coin);
	}

	void OnFullDiamondRankClick()
	{
		ShowGroupRank(SignType.Full_Diamond);
	}

	/// <summary>
	/// The ranking of a group the player has joined; it opens in the challenge rank panel when the
	/// server replies.
	/// </summary>
	void ShowGroupRank(SignType signType)
	{
		SignType joined = signType == SignType.Full_Coin ? ChallengeManger.self.FullCoinSignType : ChallengeManger.self.FullDiamondSignType;
		if (joined != signType)
		{
			UIManager.self.showAlertTip("还未报名！", 3.3f);
			return;
		}
		ChallengeManger.self.enterSignType = signType;
		ChallengeManger.self.GetChallengeRank(((int)signType).ToString());
	}

	/// <summary>
	/// The run starts from the role screen; MainUI brings this screen back when the player returns
	/// from there during a single PK.
	/// </summary>
	void EnterChoseRoleUI()
	{
		if (UIManager.self.MainUI != null)
			UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
		UIManager.self.ShowPanel(gameObject, false);
	}

	public void OnClose()
	{
		UIManager.self.ShowPanel(gameObject, false);
	}
}
