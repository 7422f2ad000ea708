/*
 * Prop shop panel: it fills prices for a prop bundle and four single props from the payment tables
 * and shows the owned counts every frame. Each buy button goes to TencentTVPay or
 * PaymentManagerDemo.onPayEquips, depending on the channel. On the TencentTV channel it also
 * disables the coin and diamond buttons and swaps backgrounds. StartGame closes the panel, then
 * uses DeathRelayManager to decide whether to start the run at once or first ask the player to
 * pick a relay role.
 */
using UnityEngine;

public class PropUI : MonoBehaviour {
	
	public GameObject tweenBoard;
	public UILabel helmetNum;
	public UILabel playtimeDoubleCoinNum;
	public UILabel startFlyerNum;
	public UILabel magnetNum;
	
	public GameObject coinBtn;
	public GameObject diamondBtn;
	public GameObject[] singleBgs;
	public GameObject[] tencentTVBgs;

	public UILabel packageDesLabel;
	public UILabel pakcagePrice;
	public UILabel flyPrice;
	public UILabel helmetPrice;
	public UILabel magnetPrice;
	public UILabel doubleCoinPrice;

	public GameObject startBtn;
	public UIToggle flyCheck;
	void Start () {
		if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			SetTencentTVUI();
		}
		setPropsInfo();
	}
	/// <summary>
	/// Only the bundle price gets a suffix by cost type, and types other than Real and Diamond get
	/// none. The bundle description comes from the linked charge item's award string, joined with
	/// spaces. The four single props show the bare number.
	/// </summary>
	void setPropsInfo(){
		BuyItem parkage = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.道具礼包);
		Debug.Log(parkage.getPrice1());
		BuyCostType type1 = parkage.getCostType1();
		if(type1==BuyCostType.Real)
			pakcagePrice.text = parkage.getPrice1()+"元";
		else if(type1==BuyCostType.Diamond)
			pakcagePrice.text = parkage.getPrice1()+"钻石";
		else 
			pakcagePrice.text = parkage.getPrice1()+"";
		ChargeItem chargeP = PaymentManagerDemo.instance.getChargeItem(parkage.chargeId);
		string parkagedes = WordConfig.getAwardName(chargeP.chargeAward," ");
		packageDesLabel.text = parkagedes;

		BuyItem fly = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买开场飞行);
		flyPrice.text = fly.getPrice1()+"";
		BuyItem helmet = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买安全帽);
		helmetPrice.text = helmet.getPrice1()+"";
		BuyItem magnet = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买吸铁石);
		magnetPrice.text = magnet.getPrice1()+"";
		BuyItem dobule = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买单局双倍金币);
		doubleCoinPrice.text = dobule.getPrice1()+"";
	}
	private void SetTencentTVUI(){
		// Disabling the colliders stops the coin and diamond buttons from receiving clicks, and
		// their child named add is hidden.
		coinBtn.GetComponent<BoxCollider>().enabled = false;
		diamondBtn.GetComponent<BoxCollider>().enabled = false;
		coinBtn.transform.FindChild("add").gameObject.SetActive(false);
		diamondBtn.transform.FindChild("add").gameObject.SetActive(false);
		for (int i = 0; i < singleBgs.Length; i++) {
			singleBgs[i].SetActive(false);
			tencentTVBgs[i].SetActive(true);
		}
	}
	/// <summary>
	/// On each open, the fly toggle is shown and the board tween is rewound and re-enabled, so the
	/// slide-in replays every time.
	/// </summary>
	void OnEnable(){
		flyCheck.gameObject.SetActive(true);
		TweenPosition tween = tweenBoard.GetComponent<TweenPosition>();
		if(tween){
			tween.ResetToBeginning();
			tween.enabled = true;
		}
	}
	void Update(){
		helmetNum.text = "已有:"+PropManager.helmetNum;
		playtimeDoubleCoinNum.text = "已有:"+PropManager.playtimeDoubleCoinNum;
		startFlyerNum.text = "已有:"+PropManager.startFlyerNum;
		magnetNum.text = "已有:"+PropManager.magnetNum;
	}

	void BuyHelmet(){
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.BuyHelmet();
		}else{
			PaymentManagerDemo.instance.onPayEquips(801, false);
		}
	}
	/// <summary>
	/// Unlike the other buy handlers, this one has no TencentTV branch and calls onPayEquips on
	/// every channel.
	/// </summary>
	void BuyRolePackage(){
		PaymentManagerDemo.instance.onPayEquips(312, false);

	}
	/// <summary>
	/// When the in-game UI is active, the outfit notification is sent and the game state is
	/// restored from preGameState before the shop is hidden.
	/// </summary>
	void OnClose(){
		if(UIManager.self.GameRunUI!=null && UIManager.self.GameRunUI.activeSelf){
			GameRunUI.self.NotifyUseOutFit(true);
			Master.gameState = Master.preGameState;
		}
		PlayerData.self.hidePropShop();
	}
	void BuyParkage(){
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.BuyPackage();
		}else{
			PaymentManagerDemo.instance.onPayEquips(22, false);
		}
	}
	void BuyStartFly(){
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.BuyStartFly();
		}else{
			PaymentManagerDemo.instance.onPayEquips(803, false);
		}
	}
	void BuyMagnet(){
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.BuyMagnet();
		}else{
			PaymentManagerDemo.instance.onPayEquips(802, false);
		}
	}
	void BuyPlaytimeDouble(){
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.BuyPlaytimeDouble();
		}else{
			PaymentManagerDemo.instance.onPayEquips(804, false);
        }
	}
	public void flyCheckChange(){
		// Copies the toggle value into PropManager, so automatic flying follows the checkbox.
		PropManager.self.isFlyAuto = flyCheck.value;
	}

	/// <summary>
	/// OnClose runs first, so the shop is hidden, and the game state is restored if the in-game UI
	/// was up, before any start decision.
	/// </summary>
	public void StartGame(){
		OnClose();
		if(DeathRelayManager.instance.IsFreeCountOrInfiniteCount()){
			if(DeathRelayManager.instance.IsSelectedRelayRole()){
				DeathRelayManager.instance.isJoinDeathRalay = DeathRelayManager.instance.isCanJoinDeatRelay;
				// When IsSameRole reports true, the relay role is switched: current role 0 gives
				// relay role 2, and any other current role gives 1.
				if(DeathRelayManager.instance.IsSameRole()){
					if(RoleUI.self.curRoleId == 0){
						DeathRelayManager.instance.selectedRoleID = 2;
					}
					else{
						DeathRelayManager.instance.selectedRoleID = 1;
					}
				}
				if(MainUI.self != null && MainUI.self.gameObject.activeInHierarchy){
					MainUI.self.OnPlay();
				}
			}
			else{
				// Without a selected relay role the run does not start here. The tip's confirm
				// callback opens the relay panel, and its cancel callback starts the run.
				string tipContent = "您还未选择接力英雄,是否立即前往选择？";
				UIManager.self.commonShowTipUI.Show(tipContent,CallbackSure,CallbackCancel);
			}

		}
		else{
			// When the relay count check fails, the run starts directly, but only if the main UI
			// is active.
			if(MainUI.self != null && MainUI.self.gameObject.activeInHierarchy){
				MainUI.self.OnPlay();
			}
		}
	}
	
	public void CallbackSure(){
		UIManager.self.ShowPanel(UIManager.self.DeathRelayPanleUI,true);
	}
	public void CallbackCancel(){
		if(MainUI.self != null && MainUI.self.gameObject.activeInHierarchy){
			MainUI.self.OnPlay();
		}
	}
 }
