/*
 * Daily login panel that tracks consecutive login days and a per-day open count in encoded
 * PlayerPrefs, and resets the daily counters on the first open of each day. It also runs a
 * golden-egg draw. Each enable reads the login record, converts any stored pearls, and sets the
 * egg price label. Tapping an egg either pounds it for free, refuses, or starts a payment; a pound
 * plays a hammer tween and then grants and shows a weighted random award. Closing may open a gift
 * panel, drop a pet egg whose model is loaded over the network, and hide the panel.
 */
using UnityEngine;
using System.Collections;

public class SevenDayRewardUI : MonoBehaviour {
	public static SevenDayRewardUI self;
	
	
	public GameObject arrowSp;
    private int loginDay = 1;
    private int petEggLoginDay = 1;
    private bool isPetEggGet = true;

    /// <summary>
    /// Each entry is "itemType_count", which GetAward splits on '_' before parsing both parts.
    /// awards, probabilitys and awardsSprites are matched by index.
    /// </summary>
    private string[] awards = new string[] { (int)ItemType.DOUBLE_DANCE_CARD + "_3", (int)ItemType.GOLD + "_2000", (int)ItemType.CHANCE_SHIELD + "_1", (int)ItemType.GOLD + "_800", (int)ItemType.CHANCE_SHIELD + "_1",
    (int)ItemType.SUPER_SHIELD + "_1", (int)ItemType.GOLD + "_500", (int)ItemType.MAGIC_BOMB + "_1", (int)ItemType.IMMOBILE_CARD + "_1", (int)ItemType.BLINK_CARD + "_1" };

    /// <summary>
    /// Weights drawn against a roll of 0..99. They add up to 105, so the running totals used in
    /// CalculateAward are 2, 7, 17, 32, 38, 43, 83, 88, 93 and 105.
    /// </summary>
    private float[] probabilitys = new float[] { 2f, 5f, 10f, 15f, 6f, 5f, 40f, 5f, 5f, 12f };
    
    private string[] awardsSprites = new string[] { "201406191621", "201406191623", "201406191640", "201406191623", "201406191640", 
        "201406191639", "201406191623", "201406191638", "201406191634", "201406191633"};

    public GameObject[] items;
	private GameObject clickedBtn;
	
	public GameObject goldEgg1;
	public GameObject goldEgg2;
	
	public GameObject goldEgg1Shadow;
	public GameObject goldEgg2Shadow;
	
	public GameObject poundTool;
	public UILabel poundPriceLabel;
	
	private int todayLoginTime = 0;
	private int todayPoundTime = 0;
	
	/// <summary>
	/// False while a pound animation runs; PoundEgg ignores taps during that time.
	/// </summary>
	private bool isClickable = true;
	private GameObject curDropEgg;
	/// <summary>
	/// -1 means no egg has been dropped.
	/// </summary>
	private int curDropEggId = -1;
	
	public GameObject petEggGroup;
	
	public UILabel petTipLabel;
	
	public GameObject glowing;
	public GameObject bigBlink;
	
	public GameObject showAwardPic;
	public UILabel buyPriceTip;
	
	/// <summary>
	/// Close stays blocked for the first second after OnEnable (counted by waitTime in Update), so
	/// a tap that lands as the panel opens does not dismiss it.
	/// </summary>
	private bool isCloseClickable = false;
    private float waitTime = 0.0f;
    /// <summary>
    /// Starts at 1 so the price tip refreshes on the first Update, and then about once per second.
    /// </summary>
    float stepT = 1f;

    /// <summary>
    /// Before adding each weight, checks whether the roll is already below the total of the weights
    /// before it, then steps back one index. For example, with roll 1, index 0 tests 1&lt;0 and the
    /// total becomes 2; index 1 tests 1&lt;2 and breaks, so the method returns 0. Roll 99 never
    /// breaks, so the loop ends at 10 and returns 9.
    /// </summary>
    int CalculateAward()
    {
        int p = Random.Range(0, 100);
        float totalPro = 0;
        Debug.Log("p:" + p + " totalPro:" + totalPro);
        int targetAward = 0;
        for (targetAward = 0; targetAward < probabilitys.Length; targetAward++)
        {

            if (p < totalPro)
            {
                break;
            }
            totalPro += probabilitys[targetAward];
        }
        Debug.Log("targetAward:" + targetAward);
        return targetAward - 1;
        
    }
	
	private void GetAward(){
        int targetAward = CalculateAward();
        // The modulo keeps the index inside the array bounds.
        string[] t = awards[targetAward % awards.Length].Split('_');

        ItemType type = (ItemType)int.Parse(t[0]);
        int cnt = int.Parse(t[1]);
        showAwardPic.SetActive(true);
        showAwardPic.GetComponent<UISprite>().spriteName = awardsSprites[targetAward % awardsSprites.Length];
        showAwardPic.GetComponent<UISprite>().MarkAsChanged();
		
		SetShowAwardPic();
	
		UIManager.self.showAlertTip(PlayerData.self.GetItemName(type) + "x" + cnt, 1.0f);
		PlayerData.self.AddItem(type, cnt);
    }

	void Update () {
        if (waitTime < 1.0f)
        {
            waitTime += Time.deltaTime; 
        }
        else
        {
            isCloseClickable = true;
        }
		
        stepT += Time.deltaTime;
        if (stepT < 1)
            return;
        stepT = 0;
        // Hidden on every refresh, and shown again only when the SDK asks for it and both the buy
        // item and its charge item resolve.
        buyPriceTip.gameObject.SetActive(false);
        if (PlatformSDKManager.instance.aldeniaSdk.isNeedSmallBuyTip())
        {
            BuyItem item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.砸金蛋);
            if (item != null)
            {
                ChargeItem ci = PaymentManagerDemo.instance.getChargeItem(item.chargeId);
                if (ci != null)
                {
                    buyPriceTip.text = "若金币不足，" + ci.confirmDes;
                    buyPriceTip.gameObject.SetActive(true);
                }
            }
        }
    }
	
	
	public void OnEnable(){
		isCloseClickable = false;
        waitTime = 0.0f;

		showAwardPic.SetActive(false);
		
		// Must run first, because it updates todayLoginTime, which the daily reset below depends
		// on.
		getLoginDay();
		
		getPetEggLoginDay();
        //珍珠转钻石
        if (JewelManager.instance.GetJewelValue(JewelType.PEARL, "0000") > 0)
        {
            int v = JewelManager.instance.GetJewelValue(JewelType.PEARL, "0000");
            // Integer division: 10 pearls give 3, and the remainder is lost because the pearl
            // balance is then set to 0.
            int pv = v / 3;
            WordConfig.addUserItem("3_" + pv);
            string strTip = "亲爱的玩家已将您的" + v + "珍珠转换为" + pv + "钻石，感谢您对熊大的支持。";
            JewelManager.instance.SetJewelValue(JewelType.PEARL, 0, "0000");
            UIManager.self.showTipUI.Show(strTip, null);
        }
        // todayLoginTime is 1 only on the first open of a new day, so these counters reset once
        // per day.
        if (todayLoginTime == 1)
        {
            ChallengeManger.self.isFirstInChallenge = true;
            PaymentManagerDemo.instance.paymentSdk.DayCharge = 0;
            PlayerPrefs.SetInt("notFirstSubmitScore", 0);
            PlayerPrefs.SetInt("showWeiXinShare", 0);
			PlayerPrefs.SetInt("todayDeathRelayFreeCount", 2);
			PlayerPrefs.SetInt("todayHaveShareWeixin", 0);
			FairyManager.self.BuyTimes = 0;
			FairyManager.self.DeleteTimes = 0;
            // Reset before the read below, so that read sees today's free pounds as unused.
            PlayerPrefs.SetString("todayPoundTime", MD5Code.Encode("0"));
            DeathRelayManager.instance.todayFreeCount = PlayerPrefs.GetInt("todayDeathRelayFreeCount");
            ChallengeManger.self.isGetFullDiamondPoint = 0;
            ChallengeManger.self.isGetFullCoinPoint = 0;
        }

        todayPoundTime = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("todayPoundTime", MD5Code.Encode("0"))));
		
		// A first-day player who has used both pounds gets the panel hidden and ShowBounce
		// instead. Fewer than two pounds today shows the free label; otherwise the label asks for
		// gold.
		if(loginDay == 1 && todayPoundTime > 1){
            Debug.Log("aaaaaaaaaaaaaaaaa");
			UIManager.self.ShowBounce();
            Debug.Log("aaabbbbb: ");
            UIManager.self.ShowPanel(gameObject, false);
			
		}else if(todayPoundTime < 2){
            poundPriceLabel.text = "       本次免费";
            Debug.Log("neednot pay");
		}else if(loginDay == 1){
			poundPriceLabel.text = "请明天再来试试";
			
            Debug.Log("loginDay = " + loginDay);
		}else{
			poundPriceLabel.text = "需消耗[ffff00]2000[-]金币";
			Debug.Log("need pay");
		}
		
	}
	
	void Start () {
		self = this;
	}

    IEnumerator Glowing()
    {
        yield return new WaitForSeconds(0.2f);
        glowing.SetActive(true);
    }

	IEnumerator startAni(){
		goldEgg2.animation.Play("Idle2");
		yield return new WaitForSeconds(goldEgg2.animation.GetClip("Idle2").length);
		goldEgg2.animation.Play("Idle1");
	}
	
	void OnDisable(){
        Debug.Log("OnDisable");
        // Set on every disable, so OnClose sees 0 only during the very first showing.
        PlayerPrefs.SetInt("firstin", 1);
        PlayerPrefs.Save();
	}
	
	private void ClosePoundEgg(){
		if(isCloseClickable)
			OnClose();
	}

    void OnClose ()
	{
        if (!isCloseClickable)
            return;

        Debug.Log("isShowBounce: " + PlatformSDKManager.instance.aldeniaSdk.isShowBounce);
        Debug.Log("isfirstin: " + PlayerPrefs.GetInt("firstin", 0));
        // On that first showing, gift popups are skipped unless isFirstShowBounce is set.
        // Otherwise a roll below 50 tries the role gift (when not every role is unlocked) before
        // the VIP gift (when the VIP level is below 1), and 50 or above tries VIP first. If
        // neither condition holds, no gift panel opens.
        if (PlayerPrefs.GetInt("firstin", 0) == 0 && !PlatformSDKManager.instance.aldeniaSdk.isFirstShowBounce)
        {
            Debug.Log("notshow");
        }
        else
        {
            if (PlatformSDKManager.instance.aldeniaSdk.isShowBounce)
            {
                if (!PlatformSDKManager.instance.aldeniaSdk.IsXiaomi())
                {
                    Debug.Log("not xiaomi-----------------------------");
                    Debug.Log("show");
                    int r = Random.Range(0, 100);

                    if (r < 50)
                    {
                        if (!RoleManager.self.IsUnLockAll())
                        {
                            UIManager.self.ShowPanel(UIManager.self.roleGiftGroup, true);
                        }
                        else if (VipManager.instance.getVipLevel() < 1)
                        {
                            UIManager.self.ShowPanel(UIManager.self.vipGiftGroup, true);
                        }
                    }
                    else
                    {
                        if (VipManager.instance.getVipLevel() < 1)
                        {
                            UIManager.self.ShowPanel(UIManager.self.vipGiftGroup, true);
                        }
                        else if (!RoleManager.self.IsUnLockAll())
                        {
                            UIManager.self.ShowPanel(UIManager.self.roleGiftGroup, true);
                        }
                    }
                }
            }
        }
		
		// isPetEggGet is false only when getPetEggLoginDay reached day 7 and pet egg "2" is not
		// collected.
		if (!isPetEggGet) {
            if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) dropEgg();
		}
        isClickable = true;
		Debug.Log("isfirstin: " + PlayerPrefs.GetInt("firstin", 0));
		UIManager.self.ShowPanel(gameObject, false);
        if ( PlatformSDKManager.instance.IsQihooChannel() && PlatformSDKManager.instance.aldeniaSdk.isOpen360RankPk
            && PlatformSDKManager.instance.aldeniaSdk.is360RankBounce && !PlayerData.self.isGuide)
            UIManager.self.ShowPanel(UIManager.self.Rank360UI, true);
	}
	
	
	
	/// <summary>
	/// obj is the tapped egg button; AfterPoundEgg reads its name to decide which egg the hammer
	/// hits.
	/// </summary>
	void PoundEgg(GameObject obj){
		if (!isClickable) {
            return;
		}
		clickedBtn = obj;
        Debug.Log("PoundEgg");
		// The first two pounds each day are free. After that, a first-day player is refused and
		// anyone else goes to payment.
		if(todayPoundTime < 2)
		{
			PoundEggSuccess();
		}else if(loginDay == 1){
			UIManager.self.showAlertTip("请明天再来试试", 3.3f);
			
		} else {

            if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
            {
                TencentTVPay.self.PoundEgg();
            }
            else
            {
                PaymentManagerDemo.instance.onPayEquips(811, false);
            }
		}
	}

	/// <summary>
	/// The count is saved before the animation starts, so disabling the panel mid-coroutine does
	/// not lose it.
	/// </summary>
	public void PoundEggSuccess(){
		isClickable = false;
		todayPoundTime++;
			
		PlayerPrefs.SetString("todayPoundTime", MD5Code.Encode("" + todayPoundTime));
		
		StartCoroutine(AfterPoundEgg());
	}
	
	
	void CreateBigBlink(){
		GameObject obj = (GameObject)Object.Instantiate(bigBlink);
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(0, 0, -500);
	}
	
	IEnumerator AfterPoundEgg(){
		//播放锤子砸蛋动画
		if (clickedBtn.name == "rightEggBtn") {
			TweenRotation.Begin(poundTool, 0.2f, Quaternion.Euler(0, 0, 40));
			yield return new WaitForSeconds(0.2f);
			goldEgg2.SetActive(false);
			goldEgg2Shadow.SetActive(false);
		} else {
			TweenPosition.Begin(poundTool, 0.5f, new Vector3(20, -90, -400));
			yield return new WaitForSeconds(0.5f);
			TweenRotation.Begin(poundTool, 0.2f, Quaternion.Euler(0, 0, 40));
			yield return new WaitForSeconds(0.2f);
			goldEgg1.SetActive(false);
			goldEgg1Shadow.SetActive(false);
		}	
		
		//播放祥云和砸蛋动画
		CreateBigBlink();
		
		//锤子瞬间回到原位不播放动画
		poundTool.transform.localPosition = new Vector3(315, -90, -400);
		poundTool.transform.localRotation = Quaternion.Euler(0, 0, 0);
		
		yield return new WaitForSeconds(1.5f);
		//随机获店道具
		GetAward();
		
		// Taps are accepted again from here, one second before the eggs and label are restored
		// below.
		isClickable = true;
		
		yield return new WaitForSeconds(1.0f);

		// Once two pounds are used, the label switches from free to the paid or come-back text.
		if(todayPoundTime >= 2){
			if(loginDay == 1)
					poundPriceLabel.text = "请明天再来试试";
			else
					poundPriceLabel.text = "需消耗[ffff00]2000[-]金币";
		}
		
		//显示未获得的砸蛋
		if(!goldEgg1.activeSelf){
			goldEgg1.SetActive(true);
			goldEgg1Shadow .SetActive(true);
		}

		if(!goldEgg2.activeSelf){
			goldEgg2.SetActive(true);
			goldEgg2Shadow .SetActive(true);
		}

		//隐藏显示图片
		showAwardPic.SetActive(false);
	}
	
	void SetShowAwardPic(){
		// Rewinds and re-enables every TweenScale on the picture, so its pop-in replays for each
		// award.
		TweenScale[] ts = showAwardPic.GetComponents<TweenScale>();
		
		foreach(TweenScale tween in ts){
			tween.ResetToBeginning();
			tween.enabled=true;
		}
		showAwardPic.transform.localScale = new Vector3(1, 1, 1);
		showAwardPic.SetActive(true);
	}
	
	/// <summary>
	/// Writes the capped day back with today's date. Day 3 grants "10_2", day 6 grants "10_5", and
	/// any other day grants "2_" with 500 per day, so day 4 gives "2_2000".
	/// </summary>
	void OnSure ()
	{
		if(loginDay >= 7)
			loginDay = 7;
		
		PlayerPrefs.SetString("loginDay", MD5Code.Encode(System.DateTime.Now.Day + "_" + loginDay + "_" + 1));
		
		if (loginDay == 3) {
			UIManager.self.showAlertTip(WordConfig.addUserItem("10_2"), 3.3f);
		} else if (loginDay == 6) {
			UIManager.self.showAlertTip(WordConfig.addUserItem("10_5"), 3.3f);
		} else {
            UIManager.self.showAlertTip(WordConfig.addUserItem("2_" + (loginDay * 500)), 3.3f);
			
		}
		if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) dropEgg();
		UIManager.self.ShowPanel(gameObject, false);
        // Clearing the flag before showPopWindows lets the next queued popup open.
        UIManager.self.isShowingPopWin = false;
		UIManager.self.showPopWindows();
	}
	
	int getTodayLoginTime(){
		int num = 0;
		
		return num;
	}
	
	void getLoginDay(){
		// The record is "dayOfMonth_loginDay_1". The default "-1_0_0" never matches today, so a
		// first launch yields loginDay 1 and todayLoginTime 1.
		todayLoginTime = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("todayLoginTime", MD5Code.Encode("0"))));
		string day = MD5Code.Decode(PlayerPrefs.GetString("loginDay", MD5Code.Encode("-1_0_0")));
		string[] data = day.Split ("_" [0]);
		loginDay = int.Parse (data [1]);
		// Only the day of the month is compared, so any change of day advances loginDay by exactly
		// one, capped at 7.
		if (int.Parse(data[0]) != System.DateTime.Now.Day) {
			todayLoginTime = 1;
			loginDay++;
		}else{
            todayLoginTime++;
        }
		
		if(loginDay >= 7)
			loginDay = 7;
		
		PlayerPrefs.SetString("loginDay", MD5Code.Encode(System.DateTime.Now.Day + "_" + loginDay + "_" + 1));
		
		PlayerPrefs.SetString("todayLoginTime", MD5Code.Encode("" + todayLoginTime));
	}
	
	void getPetEggLoginDay(){
		// Returns at once when no pet eggs are known, which leaves isPetEggGet true.
		if(PetEggManager.GetInstance().petEggDic == null || PetEggManager.GetInstance().petEggDic.Count == 0)
			return;
		string day = MD5Code.Decode(PlayerPrefs.GetString("petEggLoginDay", MD5Code.Encode("-1_0_0")));
		
		string[] data = day.Split ("_" [0]);
		petEggLoginDay = int.Parse (data [1]);
		
		// Uses the same record format; the count advances only when the day changes.
		if (int.Parse(data[0]) != System.DateTime.Now.Day) {
			petEggLoginDay++;
		}
		
		if(petEggLoginDay >= 7) {
			petEggLoginDay = 7;
			if(PetEggManager.GetInstance().GetPetEgg("2").isCollected == 0)
				isPetEggGet = false;
		}
		
		PlayerPrefs.SetString("petEggLoginDay", MD5Code.Encode(System.DateTime.Now.Day + "_" + petEggLoginDay + "_" + 1));
		
		PlayerPrefs.SetString("MypetEggLoginDay", MD5Code.Encode("" + petEggLoginDay));
	}
	
	void dropEgg(){
        if (PetEggManager.GetInstance().petEggDic == null || PetEggManager.GetInstance().petEggDic.Count == 0)
            return;
        // Destroys the previous egg model, so only one exists at a time.
        if (curDropEgg != null) {
            GameObject.Destroy(curDropEgg);
            curDropEgg = null;
		}
        DropPetEgg.type = ShowType.login;
		int detEggId = PetEggManager.GetInstance().dropPetEgg ();
		curDropEggId = detEggId;
		// dropPetEgg returns -1 when there is no egg, and no model is loaded then.
		if (curDropEggId == -1) {
			return;
		}
		PetEggManager.GetInstance ().onGotPetEgg (curDropEggId);
		
		PetEggNode curDropEggNode = PetEggManager.GetInstance().GetPetEgg("" + curDropEggId);
		
		//加载宠物蛋模型代码
		UnityEngine.Debug.Log("DropEgg,id:" + detEggId);
		// Loading is asynchronous: a new GameObject hosts the NetLoader, and onGotEgg1Model
		// receives the loaded model.
		GameObject obj = new GameObject();
		obj.AddComponent<NetLoader>();
		obj.GetComponent<NetLoader>().getModel(curDropEggNode.egg1ModelId, curDropEggNode.petVersion, onGotEgg1Model);
		
	
	} 
	
	public void onGotEgg1Model(string modelId, GameObject obj)
	{
        PetEggNode curDropEggNode = PetEggManager.GetInstance().GetPetEgg("" + curDropEggId);
        petTipLabel.text = "恭喜你获得[ff0000]" + curDropEggNode.name + "[-]宠物蛋";
		UIManager.self.ShowPanel(UIManager.self.DropPetEggPanel1, true);
		curDropEgg = obj;
		petEggGroup.GetComponent<DropPetEgg>().curDropEgg = curDropEgg;
		petEggGroup.GetComponent<DropPetEgg>().curDropEggId = curDropEggId;
	
		// Parented under petEggGroup at scale 5 on layer 10, starting at y 800 and tweened to y
		// -40 over 0.3 s so the egg falls into view.
		curDropEgg.transform.parent = petEggGroup.transform;
		curDropEgg.transform.localEulerAngles = Vector3.zero;
		curDropEgg.transform.localScale = Vector3.one * 5;
        curDropEgg.layer = 10;
		curDropEgg.transform.localPosition = new Vector3(0, 800, -130);
		
		TweenPosition.Begin(curDropEgg, 0.3f, new Vector3(0, -40, -130));
        if (curDropEggId == -1) return;

		// A second request for egg2ModelId; onGotNextModel destroys whatever it returns, so
		// nothing from that request stays in the scene.
		GameObject obj2 = new GameObject();
		obj2.AddComponent<NetLoader>();
		obj2.GetComponent<NetLoader>().getModel(curDropEggNode.egg2ModelId, curDropEggNode.petVersion, onGotNextModel);
	}

	public void onGotNextModel(string id, GameObject obj)
	{
		GameObject.Destroy(obj);
	}

}
