/*
 * Shop panel with two tabs. The diamond tab lists items from a channel-specific shop config, laid
 * out as pages of w×h cells that a SpringPanel scrolls between. The prop tab shows prop counts and
 * prices and starts purchases by charge id. Awake picks the config name and loads it. Loading
 * filters the list, counts the pages, and rebuilds the item objects. The static isStore picks the
 * tab shown on the next OnEnable, and OnDisable resets it to the diamond tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CoinShopUI : MonoBehaviour {
	// 记录当前是游戏商城还是道具商城
	public static bool isStore = true;

    public List<ShopItem> items = new List<ShopItem>();

    #region 购买道具索引
    public string[] itemMessage =
    {
     "花费1毛钱即可获得\n李小熊、金币*888、\n安全帽*1、吸铁石*1、\n开场飞行*1",
	 "花费1元即可获得\n小恶魔宠物蛋*1，\n钻石*15，安全帽*2，\n开场飞行*2，吸铁石*2",
	 "花费8元即可获得\n钻石*80、蜂蜜*4、\n苹果*4、金币*1000、\n双倍金币*1",
    "花费12元即可获得\n钻石*120、蜂蜜*6、\n苹果*6、金币*3000、\n双倍金币*2"
    
    };
	#endregion

	#region 面板动态切换
	/// <summary>
	/// Index 1 is given to the selected tab's button sprite, and index 0 to the other tab.
	/// </summary>
	public string[] buttonSpriteNames = { "201406191733", "afterlananniu"};
	#endregion
    /// <summary>
    /// Config name passed to FileUtil.loadConfig. Awake may replace it depending on the channel
    /// before the first load.
    /// </summary>
    private  string CFGNAME = "ShopConfig";
    public UILabel coinLabel;
    public UILabel diamondLabel;
    public static CoinShopUI self;

    public GameObject normalShopGroup1;
    public GameObject normalShopGroup2;
    public GameObject bigShopGroup;
    public GameObject normalShopBaiduMM;




	/// <summary>
	/// Cell size in pixels and grid size in cells. One page holds w*h items and is w*width pixels
	/// wide; with the defaults, that is 6 items and 630 pixels.
	/// </summary>
	public int width = 210;
	public int height = 305;
	public int w= 3;
	public int h= 2;


	public GameObject preButton, nextButton;

	#region 滑动面板相关
	public Transform DragPanel;
	/// <summary>
	/// Page count, despite the name. curColumnId is the page currently shown, counted from 0.
	/// </summary>
	private int ColumnNum;
	private List<GameObject> storeItemList;
    public int curColumnId;
    private int preColumnId;//上一个列数
    #endregion

	#region 道具商店相关
	public Transform parentTransform;
	public Transform upPos;
	public GameObject StorePanel;
	public GameObject preBtn, nextBtn;
	public GameObject PropPanel;
	public GameObject tweenBoard;
	public UILabel helmetNum,playtimeDoubleCoinNum, startFlyerNum, magnetNum;
	
	public UILabel packageDesLabel;
	public UILabel pakcagePrice,flyPrice,
	helmetPrice,magnetPrice,doubleCoinPrice;
	public GameObject startBtn;
	public UIToggle flyCheck;
	public UISprite shopBtnSprite;
	public UISprite propBtnSprite;
	public UILabel titleLabel;
	#endregion

    /// <summary>
    /// Chooses the config by the SDK's channel symbol, and for the two Qihoo channels also by the
    /// payment SDK's isCM flag. Other channels with isCM set use "ShopConfig_CM" only when
    /// isNeedBigCharge is true; otherwise "ShopConfig" is used.
    /// </summary>
    private void Awake() 
	{
        self = this;
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM") 
		{
			CFGNAME = "ShopConfig_BaiduMM";
		} 
		else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tencent") 
		{
			CFGNAME = "ShopConfig_Tencent";
		} 
		else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Qihoo") 
		{
			Debug.LogError("Channel_Qihoo");
			if(PaymentManagerDemo.instance.paymentSdk.isCM)
				CFGNAME = "ShopConfig_Qihoo_CM";
			else
			{
				CFGNAME = "ShopConfig_Qihoo";
				Debug.LogError("Channel_Qihoo 222");
			}
		}
        else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Qihoo_old")
        {
            if(PaymentManagerDemo.instance.paymentSdk.isCM)
            {
                CFGNAME = "ShopConfig_Qihoo_old_CM";
            }
            else
            {
                CFGNAME = "ShopConfig_Qihoo_old";
            }
        }
        else if (PaymentManagerDemo.instance.paymentSdk.isCM)
        {
            if (PlatformSDKManager.instance.aldeniaSdk.isNeedBigCharge())
            {
                CFGNAME = "ShopConfig_CM";
            }
            else
            {
                CFGNAME = "ShopConfig";
            }
        }

         LoadConfig();
	}
	/// <summary>
	/// True for the payment SDK's isLiantongCard or isCT checks, or for either of the two listed
	/// channel ids. LoadConfig then leaves out charge 19.
	/// </summary>
	public bool isSpecificCondition()
	{
		Debug.Log("PaymentManagerDemo.instance.paymentSdk.isLiantongCard()"+PaymentManagerDemo.instance.paymentSdk.isLiantongCard());
		Debug.Log("PaymentManagerDemo.instance.paymentSdk.isCT()"+PaymentManagerDemo.instance.paymentSdk.isCT());
		if (PaymentManagerDemo.instance.paymentSdk.isLiantongCard() ||PaymentManagerDemo.instance.paymentSdk.isCT()
		   || PlatformSDKManager.instance.aldeniaSdk.chanelId == "0002160"
		    || PlatformSDKManager.instance.aldeniaSdk.chanelId == "2000000"
		    )
			return true;
		else 
			return false;
		     
	}
	public void Start() 
	{
		setPropsInfo();
	}
    /// <summary>
    /// Only charge 37 counts as buy-once.
    /// </summary>
    public bool IsBuyOnce(int chargeID)
    {
        if (chargeID == 37)
        {
            return true;
        }
        return false;
    }
 
	/// <summary>
	/// Rewrites the four prop counts every frame, so they follow PropManager without any events.
	/// </summary>
	public void Update()
	{
		helmetNum.text = "已有:"+PropManager.helmetNum.ToString();
		playtimeDoubleCoinNum.text = "已有:"+PropManager.playtimeDoubleCoinNum.ToString();
		startFlyerNum.text = "已有:"+PropManager.startFlyerNum.ToString();
		magnetNum.text = "已有:"+PropManager.magnetNum.ToString();
	}

	/// <summary>
	/// Can run again from OnConfigUpdateResult. Each run builds a new list, and OnInitStoreUI
	/// destroys the previous item objects first.
	/// </summary>
	private void LoadConfig()
	{
			
		items = new List<ShopItem>();
        // OnConfigUpdateResult is passed as the callback for later config updates.
        FileUtil.loadConfig<List<ShopItem>>(CFGNAME, ref items, OnConfigUpdateResult, false);
        Debug.Log(items);
        if (isSpecificCondition())
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].chargeId == 19)
                {
                    items.RemoveAt(i);
                    Debug.LogError("do it");
                }
            }
        }
        
        // Charge 50 is filtered on every channel, and charge 37 only on Channel_YouYouCun.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].chargeId == 50)
                items.RemoveAt(i);
        }
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_YouYouCun") 
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].chargeId == 37)
					items.RemoveAt(i);
			}
		}
        // Pages are rounded up: with 6 per page, 13 items give 13/6+1 = 3 pages and 12 items give
        // 2. The page buttons appear only when there is more than one page. An empty list builds
        // nothing and leaves old item objects in place.
        if (items != null&&items.Count>0)
        {
            if (items.Count % (w * h) > 0)
            {
                ColumnNum = items.Count / (w * h) + 1;

            }
            else
            {
                ColumnNum = items.Count / (w * h);
            }
            if (ColumnNum > 1)
            {
                preButton.SetActive(true);
                nextButton.SetActive(true);
            }
            else
            {
                preButton.SetActive(false);
                nextButton.SetActive(false);
            }
			OnInitStoreUI();
        }
	}

    /// <summary>
    /// Reloads only when the updated config is the one this shop uses.
    /// </summary>
    public void OnConfigUpdateResult(string cfgName)
    {
        if (cfgName == CFGNAME)
        {
            LoadConfig();

        }
    }
	//滑动面板相关
	public void NextBtnClick()
    {
        // On the last page, this does not move forward but still retargets the spring to the
        // current page.
        if (curColumnId < ColumnNum - 1)
        {
            preColumnId = curColumnId;
            curColumnId = curColumnId + 1;
            UpdateGoods();
        }
        else
        {
            UpdateGoods();
        }
    }
    /// <summary>
    /// On page 0, this stays put and retargets the spring to page 0.
    /// </summary>
    public void PreBtnClick()
    {
        if (curColumnId > 0)
        {
            preColumnId = curColumnId;
            curColumnId = curColumnId - 1;
            UpdateGoods();
        }
        else
        {
            UpdateGoods();
        }
    }

    /// <summary>
    /// Stops any pending SpringPanel invocations, then springs the panel to x = -width*w*page, the
    /// negative of that page's offset in OnInitStoreUI. With the defaults, page 2 targets x =
    /// -1260.
    /// </summary>
    private void UpdateGoods()
    {
        DragPanel.GetComponent<SpringPanel>().CancelInvoke();
        DragPanel.GetComponent<SpringPanel>().target = new Vector3(-width*w * curColumnId, 0, 0);
        DragPanel.GetComponent<SpringPanel>().enabled = true;
    }
    /// <summary>
    /// Creates one ShopItemUI prefab instance per item, named good1, good2 and so on, under
    /// parentTransform. Each instance's data comes from the matching config entry.
    /// </summary>
    private void OnInitStoreUI()
    {
     	DestroyRankItem();
        // 创建商品
		ShopItem temp = null;
		GameObject Item = Resources.Load("UI/Item/ShopItemUI", typeof(GameObject)) as GameObject;
		storeItemList = new List<GameObject>();
        Debug.Log("items.Count:"+items.Count);
		int count = items.Count;
		for (int i = 0; i < count; i++)
        {
            temp = items[i];
			GameObject go = (GameObject)Instantiate(Item);
			storeItemList.Add(go); 
			go.name = "good" + (i+1);	//这里如果对名字有没有顺序的要求，我们以后重构(因为顺序是通过i递增生成)
			go.SetActive(true);
            go.transform.parent = parentTransform.transform;
            // Items fill rows of w within a page, then move to the next page. With the defaults, i
            // = 10 is on page 1, column 1 and row 1: x = upPos.x + 630 + 210, and y = upPos.y -
            // 305.
            float x = upPos.localPosition.x + (i / (w * h)) * (w * width) + (i % w) * width;
            float y = upPos.localPosition.y - (i %(w*h))/w * height;
            go.transform.localPosition = new Vector3(x, y, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
			ShopItemUI item = go.GetComponent<ShopItemUI>();
			item.setData(temp);
        }
    }

    /// <summary>
    /// Destroys the item objects from the last build and clears the list, so a rebuild starts
    /// empty.
    /// </summary>
    public void DestroyRankItem()
    {
		if (storeItemList != null)
		{
			int count = storeItemList.Count;
			for (int i = 0;  i < count; i++)
			{
				Destroy(storeItemList[i]);
			}
			storeItemList = null;
		}
	}

	#region 界面切换

	/// <summary>
	/// Shows the tab picked by isStore. If the pet model is visible, its position and PetModels'
	/// target position are saved in FairyManager and the model is hidden; OnClose shows it again.
	/// </summary>
	void OnEnable()
	{
		flyCheck.gameObject.SetActive(true);
		if (isStore) 
		{
			titleLabel.text = "钻石商店";
			shopBtnSprite.spriteName = buttonSpriteNames[1];
			propBtnSprite.spriteName = buttonSpriteNames[0];
			preBtn.SetActive (true);
			nextBtn.SetActive (true);
			StorePanel.SetActive(true);
			PropPanel.SetActive(false);
		} 
		else 
		{
			titleLabel.text = "道具商店";
			shopBtnSprite.spriteName = buttonSpriteNames[0];
			propBtnSprite.spriteName = buttonSpriteNames[1];
			preBtn.SetActive (false);
			nextBtn.SetActive (false);
			StorePanel.SetActive(false);
			PropPanel.SetActive(true);
		}
		if (FairyManager.self!=null && FairyManager.self.petParentTrans!=null && FairyManager.self.petParentTrans.gameObject.activeSelf) 
		{
			Debug.Log ("fadf");
			FairyManager.self.pos0 = FairyManager.self.petParentTrans.localPosition;
			FairyManager.self.pos1 = PetModels.self.targetPos;
			FairyManager.self.petParentTrans.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The next OnEnable defaults to the diamond tab, unless isStore is changed first.
	/// </summary>
	public void OnDisable() 
	{
		isStore = true;
	}
		
	#endregion
	#region 游戏里面的商店相关点击响应
	/// <summary>
	/// Maps button names "1" to "9" to charge ids. Any other name leaves type at 0, and nothing is
	/// bought.
	/// </summary>
	private void onBuyClick(GameObject obj)
    {
        int type = 0;
        if (obj.name == "1")
        {
            type = 16;
        }
        else if (obj.name == "2")
        {
            type = 15;
        }
        else if (obj.name == "3")
        {
            type = 17;
        }
        else if (obj.name == "4")
        {
            type = 18;
        }
        else if (obj.name == "5")
        {
            type = 19;
        }
        else if (obj.name == "6")
        {
            type = 26;
        }
        else if (obj.name == "7")
        {
            type = 51;
        }
        else if (obj.name == "8")
        {
            type = 52;
        }
        else if (obj.name == "9")
        {
            type = 32;
        }

        if (type == 0)
            return;

        // The buy source is set before onPayEquips so the payment manager sees it as a CoinShop
        // purchase.
        PaymentManagerDemo.instance.buyFromType = BuyFromType.CoinShop;
        PaymentManagerDemo.instance.onPayEquips(type);
    }
	#endregion

	/// <summary>
	/// Shows the pet model again only if it is hidden and the FairyInfoUI panel is open; isClose is
	/// set first.
	/// </summary>
	private void OnClose()
    {
        UIManager.self.ShowPanel(this.gameObject, false);

		if (!FairyManager.self.petParentTrans.gameObject.activeSelf) 
		{
			if (UIManager.self.FairyInfoUI.activeSelf) 
			{
				FairyManager.self.isClose = true;
				FairyManager.self.petParentTrans.gameObject.SetActive (true);
			}
		}
    }
	#region 商店右上角
	/// <summary>
	/// Same tab state that OnEnable sets when isStore is true.
	/// </summary>
	public void OnStoreBtnClick()
	{
		titleLabel.text = "钻石商店";
		shopBtnSprite.spriteName = buttonSpriteNames[1];
		propBtnSprite.spriteName = buttonSpriteNames[0];
		preBtn.SetActive (true);
		nextBtn.SetActive (true);
		StorePanel.SetActive(true);
		PropPanel.SetActive(false);
	}
	public void OnPropBtnClick()
	{
		titleLabel.text = "道具商店";
		shopBtnSprite.spriteName = buttonSpriteNames[0];
		propBtnSprite.spriteName = buttonSpriteNames[1];
		preBtn.SetActive (false);
		nextBtn.SetActive (false);
		StorePanel.SetActive(false);
		PropPanel.SetActive(true);
	}
	#endregion
	#region 道具商店相关

	void SetTencentTVUI()
	{

	}
	/// <summary>
	/// Fills the prop tab from the payment manager's buy items. Only the package price gets a
	/// currency suffix picked by its cost type, and its description is the award name of its charge
	/// item.
	/// </summary>
	private void setPropsInfo()
	{
		BuyItem item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.道具礼包);
		Debug.Log(item.getPrice1());
		BuyCostType costType = item.getCostType1();
		if(costType == BuyCostType.RealMoney)
			pakcagePrice.text = item.getPrice1() +"元";
		else if(costType == BuyCostType.Diamond)
		{
			pakcagePrice.text = item.getPrice1() +"钻石";
		}
		else
		{
			pakcagePrice.text = item.getPrice1()+"";
		}
		ChargeItem chargeItem = PaymentManagerDemo.instance.getChargeItem(item.chargeId);
		string dataStr = WordConfig.getAwardName(chargeItem.chargeAward," ");
		packageDesLabel.text = dataStr;
		
		item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买开场飞行);
		flyPrice.text = item.getPrice1()+"";
		
		item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买安全帽);
		helmetPrice.text = item.getPrice1()+"";
		
		item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买吸铁石);
		magnetPrice.text = item.getPrice1()+"";
		
		item = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买单局双倍金币);
		doubleCoinPrice.text = item.getPrice1()+"";
	}
	/// <summary>
	/// On Channel_TencentTV, each buy method calls TencentTVPay. Otherwise it calls onPayEquips
	/// with a fixed id: 22 for the package, 801 helmet, 802 magnet, 803 start flight, 804 double
	/// coins.
	/// </summary>
	private void BuyParkage()
	{
		Debug.Log("BuyPackage---------------------:");
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") 
		{
			
			TencentTVPay.self.BuyPackage ();
		} 
		else 
		{
			PaymentManagerDemo.instance.onPayEquips(22);
		}
	}
	/// <summary>
	/// Sets isStore so the next OnEnable opens on the diamond tab.
	/// </summary>
	private void BuyStartFly()
	{
		isStore = true;
		Debug.Log("BuyStartFly---------------------:");
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {

			TencentTVPay.self.BuyStartFly ();
		} else {
			PaymentManagerDemo.instance.onPayEquips (803);
		}
	}
	private void BuyHelmet()
	{
		isStore = true;
		Debug.Log("BuyHelmet---------------------:");
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
			TencentTVPay.self.BuyHelmet ();
		} else {
			PaymentManagerDemo.instance.onPayEquips (801);
		}
	}
	private void BuyMagnet()
	{
		isStore = true;
		Debug.Log("BuyMagnet---------------------:");
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
			TencentTVPay.self.BuyMagnet ();
		} else {
			PaymentManagerDemo.instance.onPayEquips (802);
		}
	}
	private void BuyPlaytimeDouble()
	{
		isStore = true;
		Debug.Log("BuyPlaytimeDouble---------------------:");
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
			TencentTVPay.self.BuyPlaytimeDouble ();
		} else {
			PaymentManagerDemo.instance.onPayEquips (804);
		}
	}
	/// <summary>
	/// Copies the toggle state into PropManager.isFlyAuto.
	/// </summary>
	public void flyCheckChange() 
	{
		PropManager.self.isFlyAuto = flyCheck.value;
	}
	#endregion
}
