/*
 * Runs the pet-egg screen. It builds one list item per egg in PetEggManager, lays the items out
 * two per page with a row of page nodes, and handles the item buttons for hatch, speed-up, feed,
 * upgrade, buy and full level. curShowPageNum holds the current page: changePage moves every panel
 * in panelsMoveList relative to it and UpdateNodes highlights the matching node, while swipes in
 * Update and showPageById change it. Egg drops and hatching load models asynchronously through a
 * NetLoader on a new GameObject; the callbacks place each model and start the animation
 * coroutines. The coroutines clear isClickEnable and isMoveable while effects play and set them
 * back at the end, and most handlers do nothing while these are false. Paid actions store petId
 * and the amounts first, then call payment, and the matching success method reads those fields
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using System;

public class PetUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance; OnBuyPet and
    /// BuyPetSuccess read state through it.
    /// </summary>
    public static PetUI      self; 
    public GameObject        item;
    public GameObject        itemParent;
    public GameObject        MainPanel;
    public GameObject        itemWait;
    public GameObject        node;
    public GameObject        nodes;
    /// <summary>
    /// Horizontal spacing between page nodes. CreateNodes uses it to centre the node row around x =
    /// 0.
    /// </summary>
    public float             nodeGap;
    /// <summary>
    /// One node per page of two eggs. It stays null until the first OnEnable runs CreateNodes, and
    /// its Length sets the wraparound in Pre and Next and the bound in showPageById.
    /// </summary>
    private GameObject[]     mNodes = null;
    /// <summary>
    /// Set when a touch begins and cleared when it ends or when a swipe fires, so one drag turns at
    /// most one page.
    /// </summary>
    private bool             teached;
    private int              curId = -1;
    /// <summary>
    /// Screen position where the current touch began; Update compares later touch x values against
    /// its x.
    /// </summary>
    private Vector3          oldLocal;
    private PetEggManager    petEggManager;
    /// <summary>
    /// Makes OnEnable create nodes and egg items only once, so enabling the screen again does not
    /// duplicate them.
    /// </summary>
    private bool             isFirstIn = true;
    /// <summary>
    /// Real egg items only. Index i holds the item named i+1; refresh walks this list.
    /// </summary>
    public  System.Collections.Generic.List<GameObject> panelsList     = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// The same items plus the optional "Wait" placeholder that pads an odd count; changePage
    /// positions this list.
    /// </summary>
    public  System.Collections.Generic.List<GameObject> panelsMoveList = new System.Collections.Generic.List<GameObject>();
    private bool             moveLeft;
    private bool             moveRight;
    private float            speed;
    /// <summary>
    /// Zero-based page index, -1 until OnEnable picks a page.
    /// </summary>
    private int              curShowPageNum = -1;
    public bool              isClickEnable;
    public bool              isMoveable;
    public UILabel           appleLabel;
    public UILabel           honeyLabel;
    public GameObject        jianyingGroup;
    /// <summary>
    /// Model of the egg currently dropped; it is destroyed before another drop replaces it.
    /// </summary>
    private GameObject       curDropEgg;
    public GameObject        petEggGroup;
    public GameObject        bg;
    public UILabel           petTipLabel;
    /// <summary>
    /// Item under which newly loaded hatch models are parented. Test and SureHatch set it before
    /// starting DeEggAndCrRole.
    /// </summary>
    private Transform        curSelectTrans;

    /// <summary>
    /// Models created by hatching; OnDisable destroys them and clears the list.
    /// </summary>
    private System.Collections.Generic.List<GameObject>  showModels = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// True while a full-level purchase hatches an egg that had not started its first stage. It
    /// makes DeEggAndCrRole and onGotPetModel use the "biHeDan" model instead of "fenKaiDan" and
    /// skip JumpOut. doOnGotPetModelAni resets it.
    /// </summary>
    private bool             isFullPet = false;
    /// <summary>
    /// -1 means no egg was dropped, and the drop methods return early in that case.
    /// </summary>
    private int              curDropEggId = -1;
    /// <summary>
    /// Egg record picked in GetFullPet; OnSucessFullPet reads it after payment.
    /// </summary>
    private PetEggNode       fullPetNode = null;
    /// <summary>
    /// 判断点击宠物满阶按钮
    /// </summary>
    public bool              isFullPetBtn = false;
    /// <summary>
    /// 缓存点击满阶按钮对象
    /// </summary>
    public GameObject        fullBtnGo = null;
    public int buyPetNum = 0;   //购买的数量
    public int buyPetType = 0;  //购买的类型
    /// <summary>
    /// Id of the egg whose button was pressed last, parsed from the item's name. The success
    /// callbacks and GetLeftTime read it.
    /// </summary>
    public int petId = 0;
    /// <summary>
    /// Set by SpeedUpHatch and reported in the cost log by SpeedUpHatchSuccess.
    /// </summary>
    public int needDianmondNum = 0;
    /// <summary>
    /// Filled only on the one channel symbol that SpeedUpHatch checks, in place of needDianmondNum.
    /// </summary>
    public int needCoinNum = 0;

    /// <summary>
    /// 购买苹果
    /// </summary>
    private void onAddAppleClick()
    {
        PaymentManagerDemo.instance.chargeUI = UITag.购买蜂蜜_苹果;
        UIManager.self.ShowPanel(UIManager.self.petFoodShopUI.gameObject, true);
    }

    /// <summary>
    /// 购买蜂蜜
    /// </summary>
    private void onAddHoneyClick()
    {
        // Same tag and same shop panel as onAddAppleClick; both foods are sold there.
        PaymentManagerDemo.instance.chargeUI = UITag.购买蜂蜜_苹果;
        UIManager.self.ShowPanel(UIManager.self.petFoodShopUI.gameObject, true);
    }

    /// <summary>
    /// Egg id whose hatch model is loading, used to find and destroy its egg model by name; 0 means
    /// none, and loadEgg2NextModel then returns.
    /// </summary>
    private int curLoadPetModelId = 0;

    /// <summary>
    /// 设置购买宠物蛋上级ui
    /// </summary>
    /// <param name="obj"></param>
    private void SetPageId(GameObject obj)
    {
        int num = -1;
        // Items are named "1", "2", … after their egg id. A name that does not parse leaves both
        // tags unchanged.
        if (int.TryParse(obj.name, out num))
        {
            // The tag value is 200 + id - 1, so egg 3 gives UITag 202; charge and consume get the
            // same value.
            PaymentManagerDemo.instance.chargeUI = (UITag)200+num-1;
            PaymentManagerDemo.instance.consumeUI = (UITag)200 + num - 1;
        }
    }

    public void showJianYingPanel()
    {
        jianyingGroup.SetActive(true);
    }

    public void showPageById(int id)
    {
        // Two eggs per page, so ids 1 and 2 give group 1 and id 3 gives group 2. groupId is
        // one-based and ids past the last page are ignored.
        int groupId = Mathf.CeilToInt(id / 2f);
        Debug.Log("showPageById:" + id+",,,"+groupId);
        if (groupId > mNodes.Length) return;
        curShowPageNum = groupId-1;
        changePage();
    }
    void OnEnable()
    {
        int randAllCount;
        int randCount;
        Debug.Log("isShowChristmasPetGift-----------" + PlatformSDKManager.instance.aldeniaSdk.isShowChristmasPetGift);
        if (!PetEggManager.GetInstance().isGotPet(9) && PlatformSDKManager.instance.aldeniaSdk.isShowChristmasPetGift)
        {
            randAllCount = 30;
            // randCount is 0 to 99 and the test is <= 30, so 31 of 100 values show the reward.
            // This only happens while pet 9 is not owned and the flag is set.
            randCount = UnityEngine.Random.Range(0, 100);
            Debug.Log("rand ====----------: " + randCount);
            if (randCount <= randAllCount)
            {
                ChristmasRewardUI.Show(ChristRewardUIType.PetType, PreChristmasRewardUI.PetUI);
            }
        }


        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            PetEggManager.GetInstance().init();
        }
        else {
            PetEggManager.GetInstance().init();
        }

		// Outside rank mode, each opening asks for a new egg drop.
		if(!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) dropEgg();
        isClickEnable = true;
        isMoveable = true;
        // The first opening creates the nodes and then the eggs, both sized from petEggDic.Count.
        // It also sets petEggManager, which the button handlers need.
        if (isFirstIn)
        {
            isFirstIn = false;
            isClickEnable = true;
            petEggManager = PetEggManager.GetInstance();
            CreateNodes();
            CreatePetEggs();
        }
        refresh();
        //如果当前宠物元宝可见则不可见
        if (FairyManager.self.petParentTrans.gameObject.activeSelf)
        {
            FairyManager.self.pos0 = FairyManager.self.petParentTrans.localPosition;
            FairyManager.self.pos1 = PetModels.self.targetPos;
            FairyManager.self.petParentTrans.gameObject.SetActive(false);
        }

        // showPetID is one-based, so (id - 1) / 2 gives the page, e.g. id 4 gives page 1. Without
        // a request, the page is a random int from 0 to 3, since Range excludes 4.
        int _id = (FairyManager.self.showPetID - 1) / 2;
        int ran = UnityEngine.Random.Range(0, 4);
        if (FairyManager.self.showPetID != 0)
            curShowPageNum = _id;
        else
            curShowPageNum = ran;
        FairyManager.self.showPetID = 0;
        changePage();
    }
    /// <summary>
    /// 掉落新的宠物蛋
    /// </summary>
    public void dropEgg() {
        if (curDropEgg != null)
        {
            Destroy(curDropEgg);
            curDropEgg = null;
        }
	    DropPetEgg.type = ShowType.pet;
	    int dropId = PetEggManager.GetInstance().dropPetEgg();
	    curDropEggId = dropId;
	    if (curDropEggId==-1) return;
	    PetEggManager.GetInstance().onGotPetEgg(curDropEggId);
	    PetEggNode petEggNode1 = PetEggManager.GetInstance().GetPetEgg(curDropEggId+"");
	    Debug.Log("DropEgg,id:"+dropId);
	    GameObject loadModelgo = new GameObject();
	    loadModelgo.AddComponent<NetLoader>();
	    loadModelgo.GetComponent<NetLoader>().getModel(petEggNode1.egg1ModelId, petEggNode1.petVersion, new LoadModelCallback(onGotEgg1Model));
    }

    /// <summary>
    /// 掉落新的宠物蛋
    /// </summary>
    public void dropEgg(int dropEggId)
    {
        if (curDropEgg != null)
        {
            Destroy(curDropEgg);
            curDropEgg = null;
        }
        DropPetEgg.type = ShowType.pet;
        curDropEggId = dropEggId;
        if (curDropEggId == -1) return;
        PetEggManager.GetInstance().onGotPetEgg(curDropEggId);
        PetEggNode petEggNode1 = PetEggManager.GetInstance().GetPetEgg(curDropEggId + "");
        Debug.Log("DropEgg,id:" + dropEggId);
        GameObject loadModelgo = new GameObject();
        loadModelgo.AddComponent<NetLoader>();
        loadModelgo.GetComponent<NetLoader>().getModel(petEggNode1.egg1ModelId, petEggNode1.petVersion, new LoadModelCallback(onGotEgg1Model));
    }

    /// <summary>
    /// 点击满阶
    /// </summary>
    /// <param name="obj"></param>
    public void GetFullPet(GameObject obj)
    {
        fullBtnGo = obj;
        if (isClickEnable)
        {
            SetPageId(obj.transform.parent.gameObject);//设置购买前上级ui
            petId = int.Parse(obj.transform.parent.name);
            PetEggNode petEggNode = petEggManager.GetPetEgg(petId + "");
            fullPetNode = petEggNode;
            string[] namess = petEggNode.petModelId.Split('_');
            string nn = namess[0];
            string vv = namess[1];
            if (vv == "0")
            {
                if (!Caching.IsVersionCached("http://assets.example/u3d/" + nn + ".unity3d", petEggNode.petVersion))
                {
                    isFullPetBtn = true;
                    UIManager.self.itemTipUI.showLoadTips(petEggNode.petModelId, petEggNode.petVersion);
                    GameObject loadmodelgo = new GameObject();
                    loadmodelgo.AddComponent<NetLoader>();
                    loadmodelgo.GetComponent<NetLoader>().loadNotHaveModel(petEggNode.petModelId, petEggNode.petVersion);
                    return;
                }
            }
                
            if (petEggNode.maxLevel > petEggNode.level) {
                PaymentManagerDemo.instance.onPayEquips(60, false);
            }
        }
    }

    /// <summary>
    /// 当购买满阶宠物之后...
    /// </summary>
    public void  OnSucessFullPet(){
	
	    if (isClickEnable) {
		    if (fullPetNode.is1Hatched==0) {
			    PetEggManager.GetInstance().Hatch(petId+"");
			    PetEggManager.GetInstance().HatchEnd(petId+"");
			    PetEggManager.GetInstance().Hatched(petId+"");
			    PetEggManager.GetInstance().Hatch(petId+"");
			    PetEggManager.GetInstance().HatchEnd(petId+"");
			    isFullPet=true;
			    Test(petId);
			    //满阶 变成最高级
			    SetPetMaxLevel(fullPetNode,petId);
		    } else if (fullPetNode.is1Hatched==1&&fullPetNode.is2Hatched==0) {
			    isFullPet=false;
			    PetEggManager.GetInstance().Hatch(petId+"");
			    PetEggManager.GetInstance().HatchEnd(petId+"");
			    Test(petId);
			    //满阶 变成最高级
			    SetPetMaxLevel(fullPetNode,petId);
		    } else if (fullPetNode.is1Hatched==1&&fullPetNode.is2Hatched==1) {
			    //满阶
			    SetPetMaxLevel(fullPetNode,petId);
			    Debug.Log("upgrade");
		    }
		
	    }
    }
    /// <summary>
    /// Raises the level by the remaining gap, e.g. maxLevel 10 and level 4 give UpLeveled by 6. It
    /// then refreshes the item found by id under the "Pets" child.
    /// </summary>
    private void SetPetMaxLevel( PetEggNode petegg,int id){
        int lev = petegg.maxLevel-petegg.level;
        petEggManager.UpLeveled(id+"",lev);

	    Transform trans = transform.FindChild("Pets").FindChild(id+"");
	    trans.GetComponent<PetEggUIListItem>().Refresh(false);
    }

	/// <summary>
	/// Same hatch sequence as SureHatch, but the id comes from the caller instead of a button.
	/// </summary>
	public void Test(int petId){
        if (isClickEnable)
        {
            int id = petId;
            PetEggNode petEgg = petEggManager.GetPetEgg(id + "");

            // Before the animation, it checks that the model the next stage needs is cached. If
            // not, it starts the download and returns, so the hatch has to be triggered again.
            if (petEgg.is1HatchEnd == 1)
            {//孵化完成
                string[] names = petEgg.egg2ModelId.Split('_');
                string name = names[0];
                string version = names[1];
                if (version == "0")
                {
                    bool isCached = Caching.IsVersionCached("http://assets.example/u3d/" + name + ".unity3d", petEgg.petVersion);
                    if (!isCached)
                    {//全阶不在版本中
                        UIManager.self.itemTipUI.showLoadTips(petEgg.egg2ModelId, petEgg.petVersion);

                        GameObject loadmodelgo = new GameObject();
                        loadmodelgo.AddComponent<NetLoader>();
                        loadmodelgo.GetComponent<NetLoader>().loadNotHaveModel(petEgg.egg2ModelId, petEgg.petVersion);
                        return;
                    }
                }
            }

            if (petEgg.is2HatchEnd == 1)
            {//孵化完成
                string[] names = petEgg.petModelId.Split('_');
                string name = names[0];
                string version = names[1];
                if (version == "0")
                {
                    bool isCached = Caching.IsVersionCached("http://assets.example/u3d/" + name + ".unity3d", petEgg.petVersion);
                    if (!isCached)
                    {//全阶不在版本中
                        UIManager.self.itemTipUI.showLoadTips(petEgg.petModelId, petEgg.petVersion);

                        GameObject loadmodelgo = new GameObject();
                        loadmodelgo.AddComponent<NetLoader>();
                        loadmodelgo.GetComponent<NetLoader>().loadNotHaveModel(petEgg.petModelId, petEgg.petVersion);
                        return;
                    }
                }
            }

            // Order matters here: Hatched advances the stage before Refresh, and curSelectTrans
            // must be set before the coroutine because the load callbacks parent the new model
            // under it.
            petEggManager.isHaveEggHatch = true;
            PetEggMusicManager.self.PlayHatchMusic();
            petEggManager.Hatched(id + "");
            Transform curTrans = transform.FindChild("Pets").FindChild(petId + "");
            curTrans.GetComponent<PetEggUIListItem>().Refresh(false);
            curTrans.FindChild("bar").GetComponent<UISprite>().fillAmount = 0;
            curSelectTrans = curTrans;
            StartCoroutine(DeEggAndCrRole(curTrans, id));
        }
    }
    /// <summary>
    /// Shows the drop panel and hands the egg to DropPetEgg. It places the egg at y 800 and tweens
    /// it down to y -40 in 0.3 s, then loads the second egg model, which onGotNextModel destroys as
    /// soon as it arrives.
    /// </summary>
    public void onGotEgg1Model(string modelId, GameObject obj) {
        PetEggNode petEggNode1 = PetEggManager.GetInstance().GetPetEgg(curDropEggId+"");
	    petTipLabel.text = "恭喜你获得[ff0000]"+petEggNode1.name+"[-]宠物蛋!";
	    bg.SetActive(false);
	    UIManager.self.ShowPanel(UIManager.self.DropPetEggPanel2,true);
	
	    curDropEgg = obj;
	    petEggGroup.GetComponent<DropPetEgg>().curDropEgg = curDropEgg;
	    petEggGroup.GetComponent<DropPetEgg>().curDropEggId = curDropEggId;
	
	    curDropEgg.transform.parent = petEggGroup.transform;
	    curDropEgg.transform.localEulerAngles = Vector3.zero;
	    curDropEgg.transform.localScale = new Vector3(5, 5, 5);
	    curDropEgg.layer = 10;
	    curDropEgg.transform.localPosition = new Vector3(0,800,-130);
	    TweenPosition.Begin(curDropEgg, 0.3f,new Vector3(0,-40,-130));
	
	    if (curDropEggId==-1) return;
	    GameObject loadmodelgo = new GameObject();
	    loadmodelgo.AddComponent<NetLoader>();
	
	
	    loadmodelgo.GetComponent<NetLoader>().getModel(petEggNode1.egg2ModelId, petEggNode1.petVersion, new LoadModelCallback(onGotNextModel));
    }
    /// <summary>
    /// Hides the panel and destroys the hatch models; the null test skips models already destroyed
    /// elsewhere.
    /// </summary>
    void OnDisable()
    {
		jianyingGroup.SetActive(false);

        foreach (GameObject obj in showModels)
        {
            if (obj)
                Destroy(obj);
        }
        showModels.Clear();

    }
    void OnCancel()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }

    void Awake()
    {
        self = this;

    }

    void Start()
    {
    }

    /// <summary>
    /// Refreshes every real egg item with true; the "Wait" placeholder is not in panelsList.
    /// </summary>
    public void refresh()
    {
        Debug.Log("petUIRefresh");
        foreach (GameObject item in panelsList)
        {
            item.GetComponent<PetEggUIListItem>().Refresh(true);
        }
    }

    /// <summary>
    /// Items are named "1" to count, which is how the handlers recover the egg id. y = -530 * (i %
    /// 2) - 40 puts even indices at -40 (top row) and odd ones at -570 (bottom row). x starts at
    /// 800 until changePage places them.
    /// </summary>
    private void CreatePetEggs()
    {
        GameObject go;
        int count = petEggManager.petEggDic.Count;
        for (int i = 0; i < count; i++)
        {
            go = Instantiate(item) as GameObject;
            go.name = (i + 1) + "";
            go.transform.parent = itemParent.transform;
            go.transform.localPosition = new Vector3(800f, -530 * (i % 2) - 40, 0);
            go.transform.localScale = Vector3.one;
            
            // Each button's message goes to the item parent's parent. The handlers here receive
            // the button and read the egg id from its parent's name.
            go.transform.FindChild("Hatch").GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            go.transform.FindChild("HatchSpeedUp")          .GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            go.transform.FindChild("BuyBtn") .GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            
            go.transform.FindChild("HatchFeed")             .GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            go.transform.FindChild("SureHatch")             .GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            go.transform.FindChild("UpGrade")               .GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            go.transform.FindChild("FullPet")               .GetComponent<UIButtonMessage>().target = go.transform.parent.parent.gameObject;
            
            go.GetComponent<PetEggUIListItem>().isFirstIn = true;
            // id is zero-based while the object name is one-based.
            go.GetComponent<PetEggUIListItem>().id = i;
            go.GetComponent<PetEggUIListItem>().Refresh(false);
            panelsList.Add(go);
            panelsMoveList.Add(go);
        }

        // An odd count adds a "Wait" placeholder so the last page still has two entries. count % 2
        // is 1 here, so it sits in the bottom slot at y -570, and it goes only into
        // panelsMoveList.
        if (count % 2 == 1)
        {
            go = Instantiate(itemWait) as GameObject;
            go.name = "Wait";
            go.transform.parent = itemParent.transform;
            go.transform.localPosition = new Vector3(800f, -530 * (count % 2) - 40, 0);
            go.transform.localScale = Vector3.one;
            panelsMoveList.Add(go);
        }
    }

    private void CreateNodes()
    {
        // Rounds the page count up, e.g. 7 eggs give 4 nodes.
        int count = (petEggManager.petEggDic.Count + 1) / 2;
        mNodes = new GameObject[count];
        GameObject go;
        for (int i = 0; i < count; i++)
        {
            go = Instantiate(node) as GameObject;
            mNodes[i] = go;
            go.name = (i + 1).ToString();
            go.transform.parent = nodes.transform;
            // Centres the row: x = i * gap - (count - 1) * gap / 2, so 4 nodes with gap 50 sit at
            // -75, -25, 25 and 75.
            go.transform.localPosition = new Vector3(i * nodeGap - (count - 1) * nodeGap / 2, 80, 0f);
            go.transform.localScale = Vector3.one;
            go.transform.FindChild("Label").GetComponent<UILabel>().text = (i + 1) + "";
            if (i == 0)
            {
                go.transform.FindChild("backGround").GetComponent<UISprite>().spriteName = "201406212005";
            }
        }
    }

    /// <summary>
    /// Updates the food labels every frame and turns touch drags into page turns.
    /// </summary>
    void Update()
    {
        appleLabel.text = ItemDropMgr.GetFoodApple() + "";
        honeyLabel.text = ItemDropMgr.GetFoodHoney() + "";

            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    oldLocal.x = Input.GetTouch(0).position.x;
                    oldLocal.y = Input.GetTouch(0).position.y;
                    teached = true;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    teached = false;
                }
            }
        // Swipes are ignored while the reward or lottery panel is active.
        if (IsSlipPage())
        {
            if (teached)
            {
                if (Input.touchCount < 1) return;
                // A drag of more than 100 pixels right goes to the previous page; more than 100
                // left goes to the next page.
                if (Input.GetTouch(0).position.x - oldLocal.x > 100)
                {
                    oldLocal.x = Input.GetTouch(0).position.x;
                    teached = false;
                    Pre();
                }
                else if (oldLocal.x - Input.GetTouch(0).position.x > 100)
                {
                    oldLocal.x = Input.GetTouch(0).position.x;
                    teached = false;
                    Next();
                }
            }
        }

    }
    public bool IsSlipPage() {
        if (UIManager.self.RewardUI.activeInHierarchy ||
      UIManager.self.LotteryUI.activeInHierarchy)
            return false;
        return true;
    }
    //按钮前张
    private void Pre()
    {
        if (isMoveable)
        {
            curShowPageNum--;
            // Wraps from the first page to the last.
            if (curShowPageNum < 0) curShowPageNum = mNodes.Length - 1;

            changePage();
            UpdateNodes();
        }
    }

    //按钮前进
    private void Next()
    {
        if (isMoveable)
        {
            curShowPageNum++;
            if (curShowPageNum >= mNodes.Length) curShowPageNum = 0;
            changePage();
        }
    }



    /// <summary>
    /// i / 2 is integer division, so each pair shares a page number, and x = (num - curShowPageNum)
    /// * 1600. With page 1 current, items 2 and 3 sit at x 0, items 0 and 1 at -1600, and items 4
    /// and 5 at 1600.
    /// </summary>
    private void changePage()
    {
        for (int i = 0; i < panelsMoveList.Count; i++)
        {
            int num = Mathf.RoundToInt(i / 2);
            panelsMoveList[i].transform.localPosition = new Vector3((num - curShowPageNum) * 1600, -530 * (i % 2) - 40, 0);
        }
        UpdateNodes();
    }



    /// <summary>
    /// Slides the current pair out to x -800, moves curId two steps, then places the new pair at
    /// 800 and tweens it to 0 over 0.5 s.
    /// </summary>
    private void SetMove(int dir)
    {
        Vector3 position1;
        Vector3 position2;
        if (curId > 0)
        {

            position1 = panelsMoveList[curId - 1].transform.localPosition;
            position2 = panelsMoveList[curId].transform.localPosition;
            iTween.MoveTo(panelsMoveList[curId - 1], iTween.Hash("position", new Vector3(-800, position1.y, position1.z), "time", 0.5f, "isLocal", true));
            iTween.MoveTo(panelsMoveList[curId], iTween.Hash("position", new Vector3(-800, position2.y, position2.z), "time", 0.5f, "isLocal", true));
        }

        if (dir == 1)
        {
            curId += 2;
        }
        else
        {
            curId -= 2;
        }
        if (curId > panelsMoveList.Count)
        {
            curId = 1;
        }
        else if (curId < 0)
        {
            curId = curId + panelsMoveList.Count;
        }


        position1 = panelsMoveList[curId - 1].transform.localPosition;
        position2 = panelsMoveList[curId].transform.localPosition;

        panelsMoveList[curId - 1].transform.localPosition = new Vector3(800, position1.y, position1.z);
        panelsMoveList[curId].transform.localPosition = new Vector3(800, position2.y, position2.z);
        iTween.MoveTo(panelsMoveList[curId - 1], iTween.Hash("position", new Vector3(0, position1.y, position1.z), "time", 0.5f, "isLocal", true));
        iTween.MoveTo(panelsMoveList[curId], iTween.Hash("position", new Vector3(0, position2.y, position2.z), "time", 0.5f, "isLocal", true));
    }
    /// <summary>
    /// The node of the current page gets one sprite and all other nodes get the other.
    /// </summary>
    private void UpdateNodes()
    {
        for (int i = 0; i < mNodes.Length; i++)
        {
            if (i == curShowPageNum)
                mNodes[i].transform.FindChild("backGround").GetComponent<UISprite>().spriteName = "201406211953";
            else
                mNodes[i].transform.FindChild("backGround").GetComponent<UISprite>().spriteName = "201406212005";
        }
    }

    /// <summary>
    /// Starts hatching. It stores the duration in seconds (hatchTime minutes × 60) and the start
    /// time as strings encoded with MD5Code.Encode in PlayerPrefs, keyed by id; rank mode uses its
    /// own key prefix. GetLeftTime reads the start time back.
    /// </summary>
    private void Hatch(GameObject obj)
    {
        if (isClickEnable)
        {
            int id = int.Parse(obj.transform.parent.name);
            petEggManager.Hatch(id + "");
            PlayerPrefs.SetString("leftHatchTime" + id, MD5Code.Encode(petEggManager.GetPetEgg(id + "").hatchTime * 60 + ""));
            string str = DateTime.Now.ToString();
		    if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			    PlayerPrefs.SetString("Rank360TimeCount1" + id, MD5Code.Encode(str));
		    else
			    PlayerPrefs.SetString("TimeCount1" + id, MD5Code.Encode(str));
            obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);


        }
    }
    /// <summary>
    /// price has the form "type_count". buyPetType is its first field and buyPetNum comes from the
    /// second element that WordConfig returns for "1_" + price. One channel symbol pays through its
    /// own class; all others request payment item 409.
    /// </summary>
    private void OnBuyPet(GameObject obj)
    {
        if (self.isClickEnable)
        {
            SetPageId(obj.transform.parent.gameObject);//设置购买前上级ui
            petId = int.Parse(obj.transform.parent.name);
            PetEggNode petegg = petEggManager.GetPetEgg(petId + "");
            string[] goodIdAndNum = WordConfig.getAwardSpriteNameAndCount("1_" + petegg.price);
            buyPetType = int.Parse(petegg.price.Split(new char[1] { '_' })[0]);
            buyPetNum = int.Parse(goodIdAndNum[1]);
            Debug.Log("buyBtnpet" + petId);
			if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
				TencentTVPay.self.BuyPet();
			else
			{
				PaymentManagerDemo.instance.onPayEquips(409, false);
			}
        }

    }
    /// <summary>
    /// Falls back to the pet shop tag when no consume tag is set. It logs the cost under "409"
    /// followed by petId (pet 3 gives 4093), then drops that pet's egg.
    /// </summary>
    public void BuyPetSuccess(int diamNum,CostType costType = CostType.Diamond){
		if (PaymentManagerDemo.instance.consumeUI == UITag.None) {
			PaymentManagerDemo.instance.consumeUI = UITag.PetShopUITag;
		}
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(int.Parse("409"+petId), diamNum,costType, 1, int.Parse("409"+petId));
	    self.dropEgg(petId);
    }
    /// <summary>
    /// With no time left it only refreshes the item. Otherwise the cost is hours left × rate per
    /// hour: 5400 s at a rate of 10 gives 1.5 × 10 = 15. The one channel symbol uses the manager's
    /// function with a rate of 10000 and its own pay path; all others request payment item 408.
    /// </summary>
    private void SpeedUpHatch(GameObject obj)
    {
        if (isClickEnable)
        {
            
            SetPageId(obj.transform.parent.gameObject);//设置购买前上级ui
            petId = int.Parse(obj.transform.parent.name);
            float hatchTime = GetLeftTime();
            if (hatchTime <= 0)
            {
                obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
            }
            else
            {
				if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
				{
					needCoinNum = PetEggManager.GetInstance().GetNeedDianmondNum(hatchTime / 3600 * 10000);
				}
				else
					needDianmondNum = GetNeedDianmondNum(hatchTime / 3600 * PlatformSDKManager.instance.aldeniaSdk.speedUpDiamondPerHour);

				if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
				{
					TencentTVPay.self.SpeedUpHatch();
				}
				else
                    PaymentManagerDemo.instance.onPayEquips(408, false);
            }
        }
    }
    /// <summary>
    /// Rounds half up with a minimum of 1: 0.3 gives 1, 2.4 gives 2 and 2.5 gives 3.
    /// </summary>
    private int GetNeedDianmondNum(float fl) {
	    int a;
	    if (fl < 1) {
		    a = 1;
	    } else {
		    float temp = fl - (int) fl;
		    if (temp < 0.5f) {
			    //舍去法
			    a = (int) fl;
		    } else {
			    //进1法
			    a = (int) fl + 1;
		    }
	    }
	    return a;
    }

    /// <summary>
    /// Finishes the speed-up: it logs the diamond cost under "408" followed by petId (except on
    /// that channel), ends the hatch stage and refreshes the item.
    /// </summary>
    public void SpeedUpHatchSuccess()
    {
		if(PlatformSDKManager.instance.scriptDefineSymbol != "Channel_TencentTV")
		{
		PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(int.Parse("408"+petId), needDianmondNum,CostType.Diamond, 1, int.Parse("408"+petId));
		}
		petEggManager.HatchEnd(petId + "");
        transform.FindChild("Pets").FindChild(petId + "").GetComponent<PetEggUIListItem>().Refresh(false);
    }
    /// <summary>
    /// Seconds left for petId. Duration makes the elapsed time non-negative, and building it from
    /// Days, Hours, Minutes and Seconds drops fractions of a second. For a 30-minute hatch started
    /// 10 min 15 s ago, this gives 1800 - 615 = 1185. The result goes negative once the time has
    /// passed.
    /// </summary>
    private float GetLeftTime()
    {
        DateTime curTime = DateTime.Now;
		string strTime = "";
		if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			strTime = MD5Code.Decode(PlayerPrefs.GetString("Rank360TimeCount1" + petId));
		else
			strTime = MD5Code.Decode(PlayerPrefs.GetString("TimeCount1" + petId));
        DateTime now = System.Convert.ToDateTime(strTime);
        TimeSpan now_1 = new TimeSpan(now.Ticks);
        TimeSpan tt = new TimeSpan(curTime.Ticks);
        TimeSpan ts = now_1.Subtract(tt).Duration();
        float days = 0;
        days = float.Parse(ts.Days.ToString()) * 24 * 60 * 60 +
                          float.Parse(ts.Hours.ToString()) * 60 * 60 +
                          float.Parse(ts.Minutes.ToString()) * 60 +
                          float.Parse(ts.Seconds.ToString());
        float interval = PetEggManager.GetInstance().GetPetEgg(petId + "").hatchTime * 60 - days;
        return interval;
    }

    /// <summary>
    /// Uses one honey per tap and refreshes the item. When honey used equals honey needed, it
    /// completes the stage at once with Hatch and HatchEnd plus the upgrade effect. With no honey,
    /// it opens the shortage dialog, whose buy action goes through DoPaymentAtPetUI.
    /// </summary>
    private void HatchFeed(GameObject obj)
    {
        if (isClickEnable)
        {
            SetPageId(obj.transform.parent.gameObject);//设置购买前上级ui
            if (ItemDropMgr.GetFoodHoney() > 0)
            {
                // FeedEffect clears isClickEnable for one second, so taps are blocked while the
                // effect plays.
                StartCoroutine(FeedEffect(obj.transform.parent));
                ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() - 1);
                honeyLabel.text = ItemDropMgr.GetFoodHoney() + "";
                int id = int.Parse(obj.transform.parent.name);
                petEggManager.HatchFeed(id + "");
                obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);

                if (petEggManager.GetPetEgg(id + "").hatchHoneyUsed == petEggManager.GetPetEgg(id + "").hatchHoney)
                {
                    StartCoroutine(SetUpGradeEffect(obj.transform.parent));
                    petEggManager.Hatch(id + "");
                    petEggManager.HatchEnd(id + "");
                    obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                }
            }
            else
            {
                UIManager.self.SetCurrentPanelName();
                UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(30), 30, DoPaymentAtPetUI,BuyType.None,5);
            }
        }
    }

    /// <summary>
    /// The parameter named transform hides the component's own, so the effect goes under the item's
    /// "feedeffect" child and is destroyed after one second.
    /// </summary>
    private IEnumerator FeedEffect(Transform transform)
    {
        isClickEnable = false;
        GameObject effect = PetEggParticleManager.self.CreateFeedEffect1();
        effect.transform.parent = transform.FindChild("feedeffect");
        effect.transform.localPosition = new Vector3(0.25F, -0.007389522F, 0.2687341F);
        effect.transform.localRotation = Quaternion.identity;
        effect.animation.Play();
        yield return new WaitForSeconds(1f);
        Destroy(effect);
        isClickEnable = true;
    }

    /// <summary>
    /// Confirms a finished hatch stage, with the same cache checks and animation start as Test, but
    /// the id comes from the button's parent.
    /// </summary>
    private void SureHatch(GameObject obj)
    {
        if (isClickEnable)
        {
            int id = int.Parse(obj.transform.parent.name);
            PetEggNode petEgg = petEggManager.GetPetEgg(id + "");

            if (petEgg.is1HatchEnd == 1)
            {//孵化完成
                string[] names = petEgg.egg2ModelId.Split('_');
                string name = names[0];
                string version = names[1];
                if (version == "0")
                {
                    bool isCached = Caching.IsVersionCached("http://assets.example/u3d/" + name + ".unity3d", petEgg.petVersion);
                    if (!isCached)
                    {//全阶不在版本中
                        UIManager.self.itemTipUI.showLoadTips(petEgg.egg2ModelId, petEgg.petVersion);

                        GameObject loadmodelgo = new GameObject();
                        loadmodelgo.AddComponent<NetLoader>();
                        loadmodelgo.GetComponent<NetLoader>().loadNotHaveModel(petEgg.egg2ModelId, petEgg.petVersion);
                        return;
                    }
                }
            }

            if (petEgg.is2HatchEnd == 1)
            {//孵化完成
                string[] names = petEgg.petModelId.Split('_');
                string name = names[0];
                string version = names[1];
                if (version == "0")
                {
                    bool isCached = Caching.IsVersionCached("http://assets.example/u3d/" + name + ".unity3d", petEgg.petVersion);
                    if (!isCached)
                    {//全阶不在版本中
                        UIManager.self.itemTipUI.showLoadTips(petEgg.petModelId, petEgg.petVersion);

                        GameObject loadmodelgo = new GameObject();
                        loadmodelgo.AddComponent<NetLoader>();
                        loadmodelgo.GetComponent<NetLoader>().loadNotHaveModel(petEgg.petModelId, petEgg.petVersion);
                        return;
                    }
                }
            }

            petEggManager.isHaveEggHatch = true;
            PetEggMusicManager.self.PlayHatchMusic();
            petEggManager.Hatched(id + "");
            obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
            obj.transform.parent.FindChild("bar").GetComponent<UISprite>().fillAmount = 0;
            curSelectTrans = obj.transform.parent;
            StartCoroutine(DeEggAndCrRole(obj.transform.parent, id));
        }
    }
    //升级
    private void UpGrade(GameObject obj)
    {
        if (isClickEnable)
        {

            SetPageId(obj.transform.parent.gameObject);//设置购买前上级ui
            if (ItemDropMgr.GetFoodApple() > 0)
            {
                StartCoroutine(FeedEffect(obj.transform.parent));
                ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() - 1);
                appleLabel.text = ItemDropMgr.GetFoodApple() + "";
                int id = int.Parse(obj.transform.parent.name);
                if (petEggManager.GetPetEgg(id + "").maxLevel > petEggManager.GetPetEgg(id + "").level)
                {
                    petEggManager.UpLevel(id + "");
                    obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                    if (petEggManager.GetPetEgg(id + "").upGradeAppleUsed == petEggManager.GetPetEgg(id + "").upGradeApple)
                    {
                        petEggManager.UpLeveled(id + "", 1);
                        FairyManager.self.OnChangePetVisible();
                        obj.transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
                        StartCoroutine(SetUpGradeEffect(obj.transform.parent));
                        StartCoroutine(SetPetShow(obj.transform.parent));
                    }
                }
            }
            else
            {
                UIManager.self.SetCurrentPanelName();
                UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(31), 31, DoPaymentAtPetUI,BuyType.None,6);
            }
        }
    }

    /// <summary>
    /// Blocks clicks for two seconds while the item's "UpGradeEffect" child plays.
    /// </summary>
    private IEnumerator SetUpGradeEffect(Transform transform)
    {
        isClickEnable = false;
        transform.FindChild("UpGradeEffect").gameObject.SetActive(true);
        transform.FindChild("UpGradeEffect").animation.Play();
        yield return new WaitForSeconds(2);
        transform.FindChild("UpGradeEffect").gameObject.SetActive(false);
        isClickEnable = true;
    }

    /// <summary>
    /// Finds the item's "pet&lt;id&gt;(Clone)" child. For pet 7, once level + 1 reaches
    /// horseChangeLevel, it activates all inactive children. It then plays Show1 followed by Float,
    /// waits for the clip plus 0.2 s and another second, and then re-enables input.
    /// </summary>
    private IEnumerator SetPetShow(Transform transform)
    {
        isClickEnable = false;
        isMoveable = false;
        GameObject go = null;
        go = transform.FindChild("pet" + int.Parse(transform.name) + "(Clone)").gameObject;
        if (go.name == "pet7(Clone)"&& petEggManager.GetPetEgg(transform.name).level+1>=FairyManager.self.horseChangeLevel)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (!go.transform.GetChild(i).gameObject.activeSelf)
                    go.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        if (go != null)
        {
            go.animation.Play("Show1");
            go.animation.PlayQueued("Float");
            yield return new WaitForSeconds(go.animation.GetClip("Show1").length+0.2f);
        }
        yield return new WaitForSeconds(1f);
        isMoveable = true;
        isClickEnable = true;
    }

    /// <summary>
    /// id arrives as text and is parsed to the payment number.
    /// </summary>
    public void DoPaymentAtPetUI(string id) {
        int a = int.Parse(id);
       
        PaymentManagerDemo.instance.paymentSdk.startPayment(a, PaymentManagerDemo.instance.onPaymentResult);
    }

    /// <summary>
    /// Replaces the "biHeDan" egg model of curLoadPetModelId with the loaded second egg. The item
    /// is found from the last character of the model id, so an id ending in 5 selects item "5". The
    /// model is parked under curSelectTrans at scale 6 before the animation and the next preload
    /// start.
    /// </summary>
    public void onGotEgg2Model(string id, GameObject obj)
    {
        GameObject temp = GameObject.Find("biHeDan" + curLoadPetModelId + "(Clone)");
        if (temp)
        {
            temp.animation.Stop();
            Destroy(temp);
        }
        showModels.Add(obj);

        GameObject.Find("Pets").transform.FindChild(id.Substring(id.Length - 1, 1)).GetComponent<PetEggUIListItem>().curModel = obj;
        obj.transform.parent = curSelectTrans;
        obj.transform.localPosition = new Vector3(-148, 860, -321.0138f);
        obj.transform.localRotation = Quaternion.Euler(0f, 180, 0f);
        obj.transform.localScale = new Vector3(6, 6, 6);
        StartCoroutine(doOnGotEgg2ModelAni(obj.transform));
        loadEgg2NextModel();
    }

    /// <summary>
    /// Moves the model to a fixed world position in 1 s and plays a flash effect. After 1 s it
    /// plays BreakEgg, then after 2 s moves the model back to its local rest spot and re-enables
    /// input.
    /// </summary>
    private IEnumerator doOnGotEgg2ModelAni(Transform curModelTrans) {
        isMoveable = false;
        //动画过渡到屏幕中间
        iTween.MoveTo(curModelTrans.gameObject,
                      iTween.Hash("position", new Vector3(-0.02700504f, -0.1335196f, -0.4962146f),
                                  "time", 1f,
                                  "isLocal", false));

        GameObject daShanGuang = PetEggParticleManager.self.CreateDaShanGuang();
        daShanGuang.particleSystem.Play();
        daShanGuang.transform.parent = transform;
        daShanGuang.transform.localPosition = new Vector3(-10, 631.5f, -700);
        yield return new WaitForSeconds(1f);
        curModelTrans.animation.Play("BreakEgg");
        yield return new WaitForSeconds(2f);
        //动画过渡到底上
        iTween.MoveTo(curModelTrans.gameObject,
                      iTween.Hash("position", new Vector3(-148, 860, -321.0138f),
                                  "time", 1f,
                                  "isLocal", true));

        if (daShanGuang)
        {
            Destroy(daShanGuang);
        }
        isClickEnable = true;
        isMoveable = true;
    }

    /// <summary>
    /// Loads the final pet model for curLoadPetModelId; onGotNextModel destroys the object as soon
    /// as it arrives.
    /// </summary>
    private void loadEgg2NextModel() {
        if (curLoadPetModelId == 0) return;
        PetEggNode petEggNode = PetEggManager.GetInstance().GetPetEgg(curLoadPetModelId + "");
        GameObject loadmodelgo = new GameObject();
        loadmodelgo.AddComponent<NetLoader>();
        loadmodelgo.GetComponent<NetLoader>().getModel(petEggNode.petModelId, petEggNode.petVersion, onGotNextModel);
    }

    public void onGotNextModel(string id, GameObject obj) {
        Destroy(obj);
    }



	/// <summary>
	/// If the second stage has not hatched, it loads the second egg model and onGotEgg2Model
	/// continues. Otherwise it animates the existing egg model (the "biHeDan" one for a full-level
	/// buy, skipping JumpOut) and then loads the pet model for onGotPetModel. Input stays blocked
	/// until the follow-up coroutine sets it back.
	/// </summary>
	public IEnumerator DeEggAndCrRole(Transform tran, int i)
    {
        isClickEnable = false;
        isMoveable = false;
        //播放咬碎动画
        GameObject curModelTrans = null;
        PetEggNode curPetEgg = petEggManager.GetPetEgg(i+"");
        if (curPetEgg.is2Hatched == 0)
        {
            curLoadPetModelId = i;
            GameObject loadmodelgo = new GameObject();
            loadmodelgo.AddComponent<NetLoader>();
            loadmodelgo.GetComponent<NetLoader>().getModel(curPetEgg.egg2ModelId, curPetEgg.petVersion, onGotEgg2Model);
        }
        else
        {
            if (isFullPet)
            {
                curModelTrans = GameObject.Find("biHeDan" + i + "(Clone)");
            }
            else
            {
                curModelTrans = GameObject.Find("fenKaiDan" + i + "(Clone)");
            }
            curModelTrans.animation.Stop();
            //动画过渡到屏幕中间
            iTween.MoveTo(curModelTrans,
                          iTween.Hash("position", new Vector3(-0.02700504f, -0.1335196f, -0.4962146f),
                                      "time", 1f,
                                      "isLocal", false));

            GameObject daShanGuang = PetEggParticleManager.self.CreateDaShanGuang();
            daShanGuang.particleSystem.Play();
            daShanGuang.transform.parent = transform;
            daShanGuang.transform.localPosition = new Vector3(-10, 631.5f, -700);
            yield return new WaitForSeconds(1f);
            if (!isFullPet)
            {
                curModelTrans.animation.Play("JumpOut");
            }
            yield return new WaitForSeconds(2f);
            //动画过渡到底上
            iTween.MoveTo(curModelTrans,
                          iTween.Hash("position", new Vector3(-148, 860, -321.0138f),
                                      "time", 1f,
                                      "isLocal", true));

            if (daShanGuang)
            {
                Destroy(daShanGuang);
            }
            curLoadPetModelId = i;
            GameObject loadmodelgo = new GameObject();
            loadmodelgo.AddComponent<NetLoader>();
            loadmodelgo.GetComponent<NetLoader>().getModel(curPetEgg.petModelId, curPetEgg.petVersion, onGotPetModel);
        }
    }

    /*异步模型 动画*/
    public void onGotPetModel(string modelId, GameObject role)
    {
        // Destroys the egg model being replaced, adds the pet to showModels and links it to its
        // item, again using the last character of the id.
        GameObject curModelTrans;
        if (isFullPet)
        {
            curModelTrans = GameObject.Find("biHeDan" + curLoadPetModelId + "(Clone)");
        }
        else
        {
            curModelTrans = GameObject.Find("fenKaiDan" + curLoadPetModelId + "(Clone)");
        }
        if (curModelTrans)
        {
            curModelTrans.animation.Stop();
            Destroy(curModelTrans);
        }

        showModels.Add(role);
        GameObject.Find("Pets").transform.FindChild(modelId.Substring(modelId.Length - 1, 1)).GetComponent<PetEggUIListItem>().curModel = role;
        role.transform.parent = curSelectTrans;
        // The world position (0, 0, -1.3) sets the reveal spot; pet 7 is turned to -120 degrees
        // instead of 180.
        role.transform.position = new Vector3(0, 0, -1.3f);
        if (role.name == "pet7(Clone)")
        {
            role.transform.localRotation = Quaternion.Euler(0f, -120, 0);
        }
        else
            role.transform.localRotation = Quaternion.Euler(0f, 180, 0);
        role.transform.localScale = new Vector3(6, 6, 6);
        StartCoroutine(doOnGotPetModelAni(role));
    }
    /// <summary>
    /// Plays Show1 then Float, waits for the clip plus 0.2 s, then moves the pet to its rest spot
    /// in 1 s (pet 7 at y 894.57, others at 857). It finally re-enables input and clears isFullPet.
    /// </summary>
    private IEnumerator doOnGotPetModelAni(GameObject role) {
        isMoveable = false;
        role.animation.Play("Show1");
        role.animation.PlayQueued("Float");
        yield return new WaitForSeconds(role.animation.GetClip("Show1").length+0.2f);
        //动画移动到原始位置
        if (role.name == "pet7(Clone)")
        {
            iTween.MoveTo(role, iTween.Hash("position", new Vector3(-145.0722f, 894.5726f, -800), "time", 1f, "isLocal", true));
        }
        else
        {
            iTween.MoveTo(role, iTween.Hash("position", new Vector3(-145.0722f, 857, -800), "time", 1f, "isLocal", true));
        }
        yield return new WaitForSeconds(1f);
        isClickEnable = true;
        isMoveable = true;
        isFullPet = false;

    }
    /// <summary>
    /// Depth-first search that checks each child before that child's subtree; it returns the first
    /// match or null.
    /// </summary>
    public Transform FindChildRecursively(Transform tr, string name)
    {
        for (int i = 0; i < tr.childCount; ++i)
        {
            if (tr.GetChild(i).name == name)
            {
                return tr.GetChild(i);
            }

            Transform ret = FindChildRecursively(tr.GetChild(i), name);
            if (ret != null)
                return ret;
        }
        return null;
    }

    void OnClose()
    {

        // Hides NewPetUI. The pet outside is shown again only if it is hidden and FairyInfoUI is
        // active.
        if (isClickEnable)
        {
            UIManager.self.ShowPanel(UIManager.self.NewPetUI, false);
            if (!FairyManager.self.petParentTrans.gameObject.activeSelf)
            {
                if (UIManager.self.FairyInfoUI.activeSelf)
                {
                FairyManager.self.isClose = true;
                FairyManager.self.petParentTrans.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Waits two seconds and then drops a new egg, except in rank mode.
    /// </summary>
    public IEnumerator DelayDrop()
    {
        yield return new WaitForSeconds(2f);
		if(!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) dropEgg();

    }

}
