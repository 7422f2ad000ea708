/*
 * Panel that offers one random locked pet egg for sale. OnEnable asks FairyManager for the pet id,
 * spawns the matching egg model under the panel, and fills the name, price, max-level combat,
 * skill and bonus labels from the PetEggNode. OnClose destroys the model and resets the id. OnBuy
 * stores the price in PaymentManagerDemo and starts payment. BuyPetSuccess logs the spend, grants
 * the pet, runs the follow-up chosen by FairyManager.buyPetAfter and closes the panel.
 */
using UnityEngine;
public class PushEggUI : MonoBehaviour {
	public static PushEggUI instance;
	public GameObject[] egg;
	public GameObject curPegEgg;
	public int curPetID;
	public UILabel nameLabel;
	public UILabel skillLabel;
	public UILabel addLabel;
	public UILabel combatLable;
	public UILabel price;
	public UISprite typeSprite;
	public int id = 0;
	public int buyType = 0;
	public int buyPrice = 0;
	/// <summary>
	/// Awakes this instance.
	/// </summary>
	public void Awake(){
		instance = this;
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public void OnEnable(){
		int x = FairyManager.self.GetRandomLockPetID();
		curPetID = x;
		Debug.Log("PetID-------------------:"+x);
		// Pet ids are 1-based while egg is 0-based, so id 3 spawns egg[2]. The copy is parented
		// here and reset to the local origin at scale 5.
		curPegEgg = Instantiate(egg[x-1]) as GameObject;
		curPegEgg.transform.parent = transform;
		curPegEgg.transform.localEulerAngles = Vector3.zero;
		curPegEgg.transform.localScale = new Vector3(5,5,5);
		curPegEgg.transform.localPosition = Vector3.zero;
		PetEggNode p = PetEggManager.GetInstance().GetPetEgg(x+"");
		string[] str = WordConfig.getAwardSpriteNameAndCount("1_"+p.price);
		typeSprite.spriteName = str[0];
		typeSprite.MakePixelPerfect();
		price.text = "x"+str[1];
		Debug.Log("PetName =--------------:"+p.name);
		nameLabel.text = p.name;
		combatLable.text = "满级战斗力:"+AdvancedManager.instance.GetPetMaxCombat(x-1,p.maxLevel+1);
		skillLabel.text = "技能: ";
		// Pets 3 and 7 get the free-revive skill text, and every other id gets the block-damage
		// text.
		if(curPetID==3 || curPetID==7)
		{
			skillLabel.text += "免费复活一次";
		}
		else{
			skillLabel.text += "抵挡受伤一次";
		}
		addLabel.text = "";
		if(p.gold!=0){
			// Each bonus shown is the base plus the max level, so gold 10 with maxLevel 20
			// displays +30%. A zero base hides that line.
			addLabel.text += "[e2ce80]金币加成:[ffffff]  "+"+"+(p.gold+p.maxLevel)+"%     ";
		}
		if(p.score !=0){
			addLabel.text += "[e2ce80]积分加成:[ffffff]  "+"+"+(p.score+p.maxLevel)+"%";
		}
	}
	/// <summary>
	/// 关闭按钮调用
	/// </summary>
	public void OnClose(){
		if(curPegEgg!=null) Destroy(curPegEgg);
		curPegEgg = null;
		curPetID = 0;
		UIManager.self.ShowPanel(gameObject,false);
	}

	/// <summary>
	/// 购买
	/// </summary>
	public void OnBuy(){ 
		PetEggNode p = PetEggManager.GetInstance().GetPetEgg(curPetID+"");
		// p.price holds the type and the amount separated by '_', so "2_300" stores type 2 and
		// price 300. A non-numeric part makes int.Parse throw.
		PaymentManagerDemo.instance.petBuyType = int.Parse(p.price.Split('_')[0]);
		PaymentManagerDemo.instance.petBuyPrice = int.Parse(p.price.Split('_')[1]);
		if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV" ){
			TencentTVPay.self.BuyPet();
		}else{
			PaymentManagerDemo.instance.chargeUI = UITag.PushEggUI;
			PaymentManagerDemo.instance.onPayEquips(410, false);
		}
	}

	/// <summary>
	/// Buys the pet success.
	/// </summary>
	/// <param name="price">Price.</param>
	/// <param name="type">Type.</param>
	public void BuyPetSuccess(int price ,CostType type = CostType.Coin){
		FairyManager.self.showPetID = curPetID;
		PaymentManagerDemo.instance.consumeUI = UITag.PushEggUI;
		// The log id is "409" followed by the pet id's digits, so pet 5 logs 4095 and pet 12 logs
		// 40912.
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(int.Parse("409"+curPetID), price, type, 1, int.Parse("409"+curPetID));
		PetEggManager.GetInstance().onGotPetEgg(curPetID);
		switch(FairyManager.self.buyPetAfter)
		{
		case PushEggUIFrom.None:

			break;
		case PushEggUIFrom.ChallengeUIAndMain:
			BuyPetAfterCloseCM();
			break;
		case PushEggUIFrom.OnMain:
			BuyPetAfterOnClickM();
			break;
		case PushEggUIFrom.InHonorUI:
			BuyPetAfterCloseHonorui();
			break;
        }
        // buyPetAfter is reset after the follow-up so a later purchase does not repeat it. With
        // None, no follow-up runs.
        FairyManager.self.buyPetAfter = PushEggUIFrom.None;
		OnClose();
	}
	public void BuyPetAfterCloseCM(){
		ChallengeNewUI.self.OnClose();
		MainUI.self.OnMainPlay(null);
		RoleUI.self.OnFairyClick();	
	}
	public void BuyPetAfterOnClickM(){
        MainUI.self.OnMainPlay(null);
				RoleUI.self.OnFairyClick();
	}
	public void BuyPetAfterCloseHonorui(){
				HonorUI.instance.OnClose();
				RoleUI.self.OnFairyClick();
	}
}
