/*
 * Runs a three-column slot-style prize draw on NGUI widgets. InitDate parses the server string
 * into a cost and a guaranteed-prize flag, and ReflashUI fills the item pool and each column from
 * the static RoleLotteryList. OnClickRoleLottery checks a daily click count, charges coin or
 * diamond, and has dealClick fix the result before any animation runs. RockerAnimation and then
 * RotateStart start the columns one by one, and Update scrolls each column through speed-up, hold
 * and slow-down phases. FinshShowGet and MoveToFixPosition line each column up on its chosen item,
 * and when the last column stops ShowResult grants the reward or its exchange and shows a 3D model
 * or a tip. The myControl array, isAnimationOnPlay and cur_PrizeID are shared across these steps,
 * and isAnimationOnPlay blocks closing and new draws until ShowResult clears it.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UICommon;

public class RoleLotteryUI : MonoBehaviour
{
    public const string configName = "RoleLotteryConfig";
    /// <summary>
    /// Set in Awake; FinshShowGet and MoveToFixPosition read intervalY and the column length
    /// through it rather than through this.
    /// </summary>
    public static RoleLotteryUI instance;
    private PetEggManager m_PetEggManager;
    /// <summary>
    /// Filled by InitDate; ReflashUI and OnClickRoleLottery read its cost fields, so InitDate has
    /// to run before either.
    /// </summary>
    public RoleLotteryServerDate getDate;
    /// <summary>
    /// Static atlas that ShowResult assigns to the result sprites before setting their sprite
    /// names.
    /// </summary>
    public static UIAtlas myAtlas;
    public UILabel[] labSpends;
    public Transform prefabPool;
    public Transform[] ContainGroup;
    public GameObject prefab;//the children
    /// <summary>
    /// One pool item per RoleLotteryList entry; its length is what BackLineChildCount reports as
    /// the column length.
    /// </summary>
    private GameObject[] prefabList;//the prefabPool.childCount
    /// <summary>
    /// Vertical spacing between items in a column; ReflashUI lays items out with it, and
    /// MoveToFixPosition snaps final positions to multiples of it.
    /// </summary>
    public int intervalY;
    public float scrollMaxSpeed;
    public float scrollSpeedAdd;
    public Texture[] rockerList;
    public UITexture rocker; 
    private bool isAnimationOnPlay = false;
    private bool isLotteryGet = false;
    /// <summary>
    /// Replaced with three fresh controls by dealClick on each paid draw, so its length, like
    /// scrollSpeed's, must cover every ContainGroup entry used by RotateStart.
    /// </summary>
    public RoleLotteryAnimationControl[] myControl;
    public RoleLotteryResultPanel resultPanel;

    /// <summary>
    /// Prize index into RoleLotteryList on a win, -1 on a loss; PlayRoleAnim and HidePrizeModel
    /// read it.
    /// </summary>
    private int cur_PrizeID;

    public float limetY = -150;
    public float slowSpeed = 50;
    public float endMoveDistance = 10;
    /// <summary>
    /// Y of the first item in each column; item i sits at orgY + intervalY * i.
    /// </summary>
    public int orgY = -100;
    /// <summary>
    /// Current scroll speed per column, in local units per second, indexed like myControl.
    /// </summary>
    private float[] scrollSpeed = new float[3] { 50,50,50 };
    private int lineCount = 3;

    /// <summary>
    /// Seconds each column holds top speed; dealClick copies it into each control's aniTime.
    /// </summary>
    public float scrollTime = 1.5f;
    /// <summary>
    /// Delay between starting one column and the next in RotateStart.
    /// </summary>
    public float scrollDelayTime = 1f;
    void Awake()
    {
        instance = this;
        m_PetEggManager = PetEggManager.GetInstance();
    }
    /// <summary>
    /// Drives each active column through three phases: accelerate by scrollSpeedAdd per frame until
    /// scrollMaxSpeed, hold until aniTime runs out, then decelerate. Column i only slows or
    /// finishes once column i-1 has isStopMove set, so the columns stop strictly left to right.
    /// </summary>
    void Update()
    {
        for(int i=0;i<myControl.Length;i++)
        {
            if(myControl[i].isAnimation)
            {
                ChildMove(myControl[i].whichGroup, scrollSpeed[i]);
                // The speed step is per frame, not per second: with scrollSpeedAdd 10 and
                // scrollMaxSpeed 300, speed goes 50, 60, ... 300 over 25 frames, and the next
                // frame clears isNeedSpeedUp.
                if (myControl[i].isNeedSpeedUp)
                {
                    if (scrollSpeed[i] < scrollMaxSpeed)
                    {
                        scrollSpeed[i] += scrollSpeedAdd;
                    }
                    else
                    {
                        myControl[i].isNeedSpeedUp = false;
                    }
                }
                else
                {
                    // Hold phase: aniTime counts down in seconds at whatever speed was reached.
                    if (myControl[i].aniTime > 0)
                    {
                        myControl[i].aniTime -= Time.deltaTime;
                    }
                    else
                    {
                        if (scrollSpeed[i] >= slowSpeed)
                        {
                            // Deceleration waits for the previous column to be fully aligned, not
                            // just slowing, because isStopMove is set only at the end of
                            // MoveToFixPosition.
                            if (((i == 0) || (i > 0 && myControl[i-1].isStopMove)))
                            {
                                scrollSpeed[i] -= scrollSpeedAdd;
                            }
                        }
                        else
                        {
                            // Once speed falls below slowSpeed the column hands off to
                            // FinshShowGet, again gated on the previous column having stopped.
                            if(i==0)
                            {
                                FinshShowGet(myControl[i]);
                            }
                            else if(i-1>=0)
                            {
                                if (myControl[i - 1].isStopMove)
                                {
                                    FinshShowGet(myControl[i]);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Stops Update from moving this column and works out how far the column must still travel down
    /// so the item whose myId equals getId ends at y 0.
    /// </summary>
    void FinshShowGet(RoleLotteryAnimationControl whichControl)
    {
        whichControl.isAnimation = false;
        float posY = 0;//检查最终停顿的位置是否超界
        for (int i = 0; i < whichControl.whichGroup.childCount; i++)
        {
            RoleLotteryItem gotToMove = whichControl.whichGroup.GetChild(i).GetComponent<RoleLotteryItem>();
            // If no item matches getId (for example getId is -1 from RandomGetPrizeIds), posY
            // stays 0 and the else branch runs.
            if (gotToMove.myId == whichControl.getId)
            {
                posY = gotToMove.transform.localPosition.y;
                break;
            }
        }
        // A target above 0 just needs to move down by its own height: at y 250 the column moves
        // 250.
        if (posY > 0)
        {
            StartCoroutine(MoveToFixPosition(whichControl, posY));
        }
        else
        { 
            // At or below 0 the target is pushed one whole column length further: with 8 items,
            // intervalY 100 and posY -150, the distance is 800 - 150 = 650.
            posY = RoleLotteryUI.instance.BackLineChildCount() * RoleLotteryUI.instance.intervalY + posY;
            StartCoroutine(MoveToFixPosition(whichControl, posY));                        
        }
    }
    //使得item的最终位置与限定位置相等
    IEnumerator MoveToFixPosition(RoleLotteryAnimationControl control,float moveDistance)
    {
        // Moves every item in the column down in fixed endMoveDistance steps every 0.015 seconds
        // until the distance is used up, then snaps each item to the intervalY grid.
        Transform tran = control.whichGroup;
        Transform single;
        while(moveDistance>0)
        {
            yield return new WaitForSeconds(0.015f);
            for (int i = 0; i < tran.childCount; i++)
            {
                // Each step moves a full endMoveDistance even when less distance remains. With
                // distance 25 and step 10, items move 30 while moveDistance goes 15, 5, 0, and the
                // snap below absorbs the overshoot.
                tran.GetChild(i).localPosition -= new Vector3(0, endMoveDistance, 0);
            }
            if (moveDistance > endMoveDistance)
            {
                moveDistance -= endMoveDistance;
            }
            else
            {
                moveDistance -= moveDistance;
            }
        }
        single = null;
        for (int i = 0; i < tran.childCount; i++)
        {
            single = tran.GetChild(i);
            // Rounds y to the nearest multiple of intervalY: with intervalY 100, y -5 becomes 0
            // and y 148 becomes 100.
            single.localPosition = new Vector3(single.localPosition.x, Mathf.RoundToInt(single.localPosition.y / RoleLotteryUI.instance.intervalY) * RoleLotteryUI.instance.intervalY, single.localPosition.z);
        }
        // Lets Update start slowing the next column.
        control.isStopMove = true;
        if (ContainGroup[ContainGroup.Length - 1] == control.whichGroup)//最后一位停止的时候动画控制速度的开始，奖励的显示
        {
            yield return new WaitForSeconds(0.5f);
            ShowResult();
        }
    }

    /// <summary>
    /// Flags every item in the column with isNeedMove just before RotateStart sets the column
    /// animating.
    /// </summary>
    void InitChildInfo(Transform parent)
    {       
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).GetComponent<RoleLotteryItem>().isNeedMove = true;
        }
    }
    /// <summary>
    /// Moves all items in the column down by speed times the frame time, so speed is in units per
    /// second.
    /// </summary>
    void ChildMove(Transform parent, float speed)//item向下移动
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).transform.localPosition -= new Vector3(0, Time.deltaTime * speed, 0);
        }
    }

    /// <summary>
    /// Reads the raw server string from RoleLotteryManager and parses it into a new
    /// RoleLotteryServerDate.
    /// </summary>
    public void InitDate()
    {
        string serDate=RoleLotteryManager.Instance.roleLotteryServerData;
        getDate = new RoleLotteryServerDate();
        getDate.AnalysisData(serDate);

    }
    /// <summary>
    /// Rebuilds all items: empties the pool and columns, makes one pool item per prize, then places
    /// one item per prize in each column, bottom up from orgY.
    /// </summary>
    public void ReflashUI()
    { 
        //清空prefabpool
        ClearChild(prefabPool);
        for (int j = 0; j < ContainGroup.Length; j++)
        {
            ClearChild(ContainGroup[j]);
        }
        //生成 奖励 item
        int listCount = RoleLotteryList.Count;
        // The column length used by FinshShowGet comes from this array, so it must be rebuilt
        // whenever RoleLotteryList changes.
        prefabList = new GameObject[listCount];
        for (int i = 0; i < listCount; i++)
        {
            // Pool items all use the same line value; only their ids differ.
            GameObject go = Generate(prefabPool, lotteryLine.左边, i);
            prefabList[i] = go;
        }
        for (int i = 0; i < prefabList.Length; i++)
        {
            GameObject go = null;
            for (int j = 0; j < ContainGroup.Length; j++)
            {
                // The column index j is cast to lotteryLine, and the item's id i is the prize
                // index later matched against getId.
                go=Generate(ContainGroup[j], (lotteryLine)j, i);
                // With orgY -100 and intervalY 100, items 0, 1, 2 sit at -100, 0 and 100.
                go.transform.localPosition = new Vector3(0, orgY + intervalY * i, 0);
            }            
        }
        for(int i=0;i<labSpends.Length;i++)
        {
            // The cost type is an enum, so the label shows its member name after the number.
            labSpends[i].text="每次消耗"+getDate.LotteryCostNum+getDate.LotteryCostType;
        }
        resultPanel.PanelAll.SetActive(false);
    }
    /// <summary>
    /// Collects the children first and then destroys each one.
    /// </summary>
    void ClearChild(Transform trans)
    {
        List<GameObject> myList = new List<GameObject>();
        for (int i = 0; i < trans.childCount; i++)
        {
            myList.Add(trans.GetChild(i).gameObject);
        }
        for (int i = 0; i < myList.Count; i++)
        {
            GameObject.DestroyObject(myList[i]);
        }
        myList.Clear();
    }
    /// <summary>
    /// Creates one prize item under parent at the local origin with unit scale, and sets its line
    /// and id before InitRoleLotteryItem runs so that call can use them.
    /// </summary>
    GameObject Generate(Transform parent, lotteryLine line, int id)//生成奖励icon
    {
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        RoleLotteryItem item = go.GetComponent<RoleLotteryItem>();
        item.myLine = line;
        item.myId = id;
        item.InitRoleLotteryItem();
        return go;
    }

    /// <summary>
    /// Returns 0 before ReflashUI has built prefabList.
    /// </summary>
    public int BackLineChildCount()
    {
        if (prefabList != null)
        {
            return prefabList.Length;
        }
        else
            return 0;
    }
    /// <summary>
    /// The id argument is not used; the shared atlas is returned whenever it is set.
    /// </summary>
    public UIAtlas BackAtlasByID(int id)
    {
        if (myAtlas != null)
        {
            return myAtlas;
        }
        else
            return new UIAtlas();  
    }

    /// <summary>
    /// Ignored while a draw is animating, so the panel cannot close mid-draw.
    /// </summary>
    public void OnClose()
    {
        if (isAnimationOnPlay)
            return;
        UIManager.self.ShowPanel(UIManager.self.RoleLotteryPanel, false);
    }
    /// <summary>
    /// Closes the current result, hiding any prize model, and then runs a new draw through the
    /// normal checks.
    /// </summary>
    public void OnClickAgain()
    {
        OnCloseResult();      
        OnClickRoleLottery();
    }
    public void OnCloseResult()
    {
        HidePrizeModel(cur_PrizeID);
        resultPanel.PanelAll.SetActive(false);
    }
    #region button onclick
    /// <summary>
    /// Starts a paid draw. It enforces a per-day click limit, charges the configured currency,
    /// fixes the result, and then starts the animations; on a failed charge it opens the top-up
    /// dialog instead.
    /// </summary>
    public void OnClickRoleLottery()
    {
        // The key includes today's short date string, so each day starts a new count. GetInt gives
        // 0 for a key not yet stored.
        int laterDate = PlayerPrefs.GetInt(PlayerData.PlayerPrefs_Lottery + DateTime.Now.ToShortDateString());
        // Twenty stored clicks per day is the cap.
        if (laterDate >= 20)
        {
            UIManager.self.showAlertTip("今日开启次数已达上限！", 3.3f);
            return;
        }
        laterDate++;
        PlayerPrefs.SetInt(PlayerData.PlayerPrefs_Lottery + DateTime.Now.ToShortDateString(), laterDate);

        // The daily count is already stored when this check runs.
        if (isAnimationOnPlay)
            return;
        int costNum = 0;
        bool isPaySucce = false;
        // Only coin and gold costs are charged; any other cost type leaves isPaySucce false.
        switch (getDate.LotteryCostType)
        {
            case AwardType.coin:
                costNum = getDate.LotteryCostNum;
                isPaySucce = PaymentManagerDemo.instance.costCoin(costNum);
                break;
            case AwardType.gold:
                costNum = getDate.LotteryCostNum;
                isPaySucce = PaymentManagerDemo.instance.costDiamond(costNum);
                break;
        }
        // The result is decided by dealClick before the rocker and column animations start, and
        // the animations only reveal it.
        if (isPaySucce)
        {
            //扣款成功   
            dealClick();
            StartCoroutine(RockerAnimation());
            isAnimationOnPlay = true;
            // Every paid draw also gives six magnets, whatever the draw result.
            PlayerData.self.AddItem(ItemType.magnet, 6);
            UIManager.self.showAlertTip("获得吸铁石x6", 3.3f);
        }
        else
        {
            // Opens the top-up dialog for the currency that was lacking; other cost types show
            // nothing.
            switch (getDate.LotteryCostType)
            {
                case AwardType.coin:
                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip((int)BuyType.CoinNotEnough), (int)BuyType.CoinNotEnough, PaymentManagerDemo.instance.DoPaymentAtConfirm, BuyType.None, 1);
                    break;
                case AwardType.gold:
                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip((int)BuyType.GoldNotEnough), (int)BuyType.GoldNotEnough, PaymentManagerDemo.instance.DoPaymentAtConfirm, BuyType.None, 1);
                    break;
            }
        }
    }
    #endregion
    /// <summary>
    /// Starts the columns one after another, scrollDelayTime apart. Setting isAnimation is what
    /// makes Update begin scrolling a column.
    /// </summary>
    IEnumerator RotateStart()//通知子threadgroup依次开始变化
    {
        for(int i=0;i<ContainGroup.Length;i++)
        {
            InitChildInfo(ContainGroup[i]);
            // ContainGroup index i must have a matching myControl and scrollSpeed entry, and both
            // hold three.
            myControl[i].whichGroup = ContainGroup[i];
            myControl[i].isAnimation = true;
            yield return new WaitForSeconds(scrollDelayTime);
        }
    }

    /// <summary>
    /// Plays rockerList as a flipbook at 0.15 seconds per frame, then starts the columns.
    /// </summary>
    IEnumerator RockerAnimation()
    {
        for(int i=0;i<rockerList.Length;i++)
        {
            rocker.mainTexture = rockerList[i];
            yield return new WaitForSeconds(0.15f);
        }
        StartCoroutine(RotateStart());
    }

    /// <summary>
    /// Decides the draw result and resets the per-column animation state. With Is_SureGetPrize one
    /// weighted prize is drawn and all columns show it; otherwise three ids are drawn, and it is a
    /// win only if all three match.
    /// </summary>
    void dealClick()
    {
        int ranomNum = 0;
        int[] getIds = new int[3] { 0, 1, 2 };
        if (getDate.Is_SureGetPrize)
        {
            ranomNum = RandomGetPrizeId();
            isLotteryGet = true;
        }
        else
        {
            getIds = RandomGetPrizeIds();
            // Compares neighbouring ids: [2,2,2] keeps isLotteryGet true and wins prize 2, while
            // [2,2,5] sets it true and then false, so it loses.
            for (int i = 0; i < getIds.Length - 1; i++)
            {
                if (getIds[i] == getIds[i + 1])
                { 
                    isLotteryGet = true;
                    continue;
                }
                else
                {
                    isLotteryGet = false;
                    break;
                }
            }
            if (isLotteryGet)
            {
                ranomNum = getIds[0];
            }
        }
        // New controls each draw, so isStopMove and getId start cleared.
        myControl=new RoleLotteryAnimationControl[3];
        for (int i = 0; i < myControl.Length; i++)
        {
            myControl[i] = new RoleLotteryAnimationControl();
            // No group yet (RotateStart assigns it), not animating, hold for scrollTime, and start
            // in the speed-up phase.
            myControl[i].SetDate(null,false,scrollTime,true);
        }
        if (isLotteryGet)
        {
            for (int i = 0; i < myControl.Length; i++)
            {
                myControl[i].getId = ranomNum;
            }
            // All three columns stop on the same prize on a win.
            cur_PrizeID = ranomNum;
        }
        else
        {
            for (int i = 0; i < myControl.Length; i++)
            {
                myControl[i].getId = getIds[i];
            }
            // -1 means nothing to show or hide in HidePrizeModel.
            cur_PrizeID = -1;
        }
    }
  
    /// <summary>
    /// Weighted pick over RoleLotteryList using each getRate cast to int. An empty list gives a
    /// zero sum, skips the loop, logs and returns 0.
    /// </summary>
    int RandomGetPrizeId()//返回获奖物品的ID
    {       
        int listCount = RoleLotteryList.Count;
        int weightSum = 0;
        for (int i = 0; i < listCount; i++)
        {
            weightSum += (int)RoleLotteryList[i].getRate;
        }
        // Integer Range excludes the upper bound, so randomInt runs from 0 to weightSum - 1.
        int randomInt = UnityEngine.Random.Range(0, weightSum);
        int compareNum=0;
        for (int i = 0; i < listCount; i++)
        {
            compareNum += (int)RoleLotteryList[i].getRate;
            // With weights 10, 30 and 60 (sum 100), randomInt 0 to 10 gives index 0, 11 to 40
            // gives index 1, and 41 to 99 gives index 2.
            if (randomInt <= compareNum)
            {
                return i;
            }
        }
        //出现随机失败？
        Debug.LogError("wrong");
        return 0;
    }
    /// <summary>
    /// Draws three weighted values in one cumulative pass. Because of the else-if chain, each prize
    /// index is given to at most one column per pass.
    /// </summary>
    int[] RandomGetPrizeIds()//返回3条线显示的物体,返回数组-1表示未确定
    {
        int[] ids = new int[3] { -1, -1, -1 };
        int listCount = RoleLotteryList.Count;
        int weightSum = 0;
        for (int i = 0; i < listCount; i++)
        {
            weightSum += (int)RoleLotteryList[i].getRate;
        }
        int randomIntleft = UnityEngine.Random.Range(0, weightSum);
        int randomIntMid = UnityEngine.Random.Range(0, weightSum);
        int randomIntRight = UnityEngine.Random.Range(0, weightSum);

        int compareNum = 0;
        for (int i = 0; i < listCount; i++)
        {
            compareNum += (int)RoleLotteryList[i].getRate;
            // Columns are filled in left, middle, right order. With weights 10, 30 and 60 and
            // draws 5, 7 and 8, the left column gets 0 at index 0, the middle gets 1 and the right
            // gets 2.
            if ((randomIntleft <= compareNum)&&(ids[0]==-1))
            {
                ids[0] = i;
            }
            else if ((randomIntMid <= compareNum) && (ids[1] == -1))
            {
                ids[1] = i;
            }
            else if ((randomIntRight <= compareNum) && (ids[2] == -1))
            {
                ids[2] = i;
            }
            
            // Stops early once all three are set. Otherwise the loop can end with some columns
            // still -1, for example draws 95, 96 and 97 give [2, -1, -1].
            if ((ids[0] != -1) && (ids[1] != -1) && (ids[2] != -1))
            {
                break;
            }
        }
        return ids;
    }
  
    /// <summary>
    /// Reveals the outcome after the last column stops. On a win it shows the prize sprite and any
    /// exchange value, grants the prize or its exchange if already owned, and shows a 3D model or a
    /// text tip. It always clears isAnimationOnPlay at the end.
    /// </summary>
    void ShowResult()
    {
        if (isLotteryGet)
        {
            // On a win every control holds the same getId, so column 0 is enough.
            int id = myControl[0].getId;

            resultPanel.SpriteGet.atlas = myAtlas;
            resultPanel.SpriteGet.spriteName = RoleLotteryList[id].spriteName;
            UISpriteData resultData=((UISprite)resultPanel.SpriteGet).GetAtlasSprite();
            ((UIWidget)resultPanel.SpriteGet).SetDimensions(resultData.width, resultData.height);

            // exchangeReward is an underscore-separated string; it is only shown when it has more
            // than two parts and the first is "4". For example "4_120_1" puts "120" in the label.
            string exchange = RoleLotteryList[id].exchangeReward;
            string[] tExchanges = new string[2] { "", "" };
            if (!string.IsNullOrEmpty(exchange))
            {
                tExchanges = exchange.Split('_');
            }
            if (tExchanges.Length > 2 && tExchanges[0] == "4")
            {
                resultPanel.ExchangeLabel.text = tExchanges[1];

                resultPanel.ExchangeType.atlas = myAtlas;
                resultPanel.ExchangeType.spriteName = RoleLotteryList[id].exchangeSpriteName;
                resultData=((UISprite)resultPanel.ExchangeType).GetAtlasSprite();
                ((UIWidget)resultPanel.ExchangeType).SetDimensions(resultData.width, resultData.height);
            }
            else
            {
                resultPanel.ExchangeLabel.text = "";
                resultPanel.ExchangeType.atlas = null;
            }

            // An owned prize is not granted again; its exchangeReward string is granted instead,
            // and OwnToShow tells the player so.
            bool isHas = isRewardHas(id);
            resultPanel.OwnToShow.SetActive(isHas);
            if (isHas)
            {
                SellItemById(id);
            }
            else
            {
                AddReward(id);
            }

            // Only type "4" uses the 3D view. Every other type hides the panel and shows a text
            // tip.
            if (isShow3DModel(id))
            {
                resultPanel.PanelAll.SetActive(true);
                resultPanel.RSprite2D.gameObject.SetActive(false);
                resultPanel.RContain3D.gameObject.SetActive(true);
                Show3DModel(id);
            }
            else
            {
                resultPanel.PanelAll.SetActive(false);
                UIManager.self.showAlertTip(Back2DTipInfo(id), 3.3f);
            }
        }
        else
        {
            UIManager.self.showAlertTip("很可惜，您未抽中物品", 3.3f);
        }
        // Re-enables closing and new draws.
        isAnimationOnPlay = false;
    }
    /// <summary>
    /// Ownership check per prize type string. Type "1" never counts as owned, and an unknown type
    /// logs and counts as not owned.
    /// </summary>
    bool isRewardHas(int _id)
    {
        string type = RoleLotteryList[_id].type;
        PetEggNode mPetEggNode;
        switch (type)
        {
            case "4":
                return RoleManager.self.IsRoleUnlock(RoleLotteryList[_id].itemId);
            case "8":
                mPetEggNode = PetEggManager.GetInstance().GetPetEgg("" + RoleLotteryList[_id].itemId);
                return (mPetEggNode.isCollected > 0);
            case "1":
                return false;
            case "15":
                return PlayerData.self.IsShoesUnlock(RoleLotteryList[_id].itemId);
        }
        Debug.LogError("type is wrong");
        return false;
    }
    bool isShow3DModel(int _id)
    {
        string type = RoleLotteryList[_id].type;
        switch (type)
        {
            case "4":
                return true;
        }
        return false;
    }
    /// <summary>
    /// Shows the model for the prize type. Roles and shoes come from prebuilt arrays indexed by
    /// itemId, while a pet is fetched through a NetLoader that calls OnGetPetModel when loaded.
    /// </summary>
    void Show3DModel(int _id)//展示3d模型
    {
        string type = RoleLotteryList[_id].type;        
        PetEggNode mPetEggNode;
        GameObject petModel;
        switch (type)
        {
            case "4"://显示role
                // itemId must be a valid index into m_RoleModels.
                m_RoleModel = resultPanel.m_RoleModels[RoleLotteryList[_id].itemId];
                m_RoleModel.SetActive(true);
                StartCoroutine(PlayRoleAnim());
                break;
            case "8":
                mPetEggNode = m_PetEggManager.GetPetEgg("" + RoleLotteryList[_id].itemId);

                petModel = new GameObject();
                petModel.AddComponent<NetLoader>();
                petModel.GetComponent<NetLoader>().getModel(mPetEggNode.petModelId, mPetEggNode.petVersion, OnGetPetModel);
                break;
            case "15"://显示鞋子
                m_ShoesModel = resultPanel.m_ShoesModels[RoleLotteryList[_id].itemId];
                m_ShoesModel.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Builds the win tip text. Shoes add their name and "x" with rewardNum; type "1" uses
    /// WordConfig.getAwardName on an "1_itemId_rewardNum" key with a newline separator. Any other
    /// type logs and returns null.
    /// </summary>
    string Back2DTipInfo(int _id)
    {
        string type = RoleLotteryList[_id].type;
        string tip="恭喜获得：";
        switch (type)
        {
            case "4":
                UnityEngine.Debug.LogError("人物应该显示3d模型！");
                return null;            
            case "15":
                tip += ShoesUI.GetShoesItemById(RoleLotteryList[_id].itemId).name;
                tip += "x" + RoleLotteryList[_id].rewardNum;
                return tip;                
            case "1":
                tip += WordConfig.getAwardName("1_"+RoleLotteryList[_id].itemId+"_"+RoleLotteryList[_id].rewardNum,"\n");
                return tip;
        }
        UnityEngine.Debug.LogError("检查2D图片类型！");
        return null;
    }
    /// <summary>
    /// Plays the role's own idle clip named "Idle" plus itemId + 1 (itemId 0 uses "Idle1") once,
    /// and then falls back to "Idle".
    /// </summary>
    IEnumerator PlayRoleAnim()
    {
        if (m_RoleModel.animation["Idle" + (RoleLotteryList[cur_PrizeID].itemId + 1)] != null)
        {
            m_RoleModel.animation.Play("Idle" + (RoleLotteryList[cur_PrizeID].itemId + 1));
            // itemId 11 also turns on its "bianpao" child and plays that child's clip.
            if (RoleLotteryList[cur_PrizeID].itemId == 11)//纳兹的鞭炮单独处理
            {
                GameObject fire=m_RoleModel.transform.FindChild("bianpao").gameObject;
                fire.SetActive(true);
                fire.animation.Play("bianpao");
            }
        }
        // Waits for the clip's full length so "Idle" starts only after it ends.
        float aniTime = m_RoleModel.animation["Idle" + (RoleLotteryList[cur_PrizeID].itemId + 1)].length;
        yield return new WaitForSeconds(aniTime);
        m_RoleModel.animation.Play("Idle");
    }
    /// <summary>
    /// Loader callback: places the pet under m_PetModelFather, 200 units up, scaled by 6, facing
    /// 180 degrees, or -120 degrees for the object named "pet7(Clone)".
    /// </summary>
    void OnGetPetModel(string modelId,GameObject role)
    {
        role.transform.parent = resultPanel.m_PetModelFather;
        role.transform.localPosition = new Vector3(0, 200, 0);

        if (role.name=="pet7(Clone)")
        {
            role.transform.localRotation = Quaternion.Euler(0, -120, 0);
        }
        else
            role.transform.localRotation = Quaternion.Euler(0, 180, 0);
        role.transform.localScale = new Vector3(6, 6, 6);

        StartCoroutine(doOnGotPetModelAni(role));
    }
    /// <summary>
    /// Keeps the pet in m_PetModel so HidePrizeModel can destroy it, and plays "Show1" with "Float"
    /// queued after it.
    /// </summary>
    IEnumerator doOnGotPetModelAni(GameObject role)
    {
        m_PetModel = role;
        role.animation.Play("Show1");
        role.animation.PlayQueued("Float");
        yield return new WaitForSeconds(role.animation.GetClip("Show1").length + 0.2f);
    }

    /// <summary>
    /// Undoes Show3DModel for the last prize. Role models are deactivated for reuse, pet models are
    /// destroyed, and -1 (a loss) does nothing.
    /// </summary>
    void HidePrizeModel(int _id)
    {
        if (_id >= 0)
        {
            string type = RoleLotteryList[_id].type;
            switch (type)
            {
                case "4":
                    resultPanel.m_RoleModels[RoleLotteryList[_id].itemId].SetActive(false);
                    break;
                case "1":
                    break;
                case "8":
                    if (m_PetModel != null)
                    {
                        Destroy(m_PetModel);
                    }
                    break;
            }
            
        }
    }
  
    /// <summary>
    /// Returns resultShowSprite for types "1" and "8" when it is set; any other case logs and
    /// returns an empty string.
    /// </summary>
    string Get2DSpriteNameById(int _id)
    {
        string type = RoleLotteryList[_id].type;
        switch (type)
        {
            case "4":
                break;
            case "1":
                if (!string.IsNullOrEmpty(RoleLotteryList[_id].resultShowSprite))
                {
                    return RoleLotteryList[_id].resultShowSprite;
                }
                break;
            case "8":
                if (!string.IsNullOrEmpty(RoleLotteryList[_id].resultShowSprite))
                {
                    return RoleLotteryList[_id].resultShowSprite;
                }
                break;
        }
        Debug.LogError("wrong");
        return "";
    }
    /// <summary>
    /// Grants a newly won prize by type. Roles and type "1" go through WordConfig.addUserItem as
    /// "4_itemId" or "1_itemId_rewardNum", pets through PetEggManager, and shoes through
    /// PlayerData.
    /// </summary>
    void AddReward(int _id)
    {
        string type = RoleLotteryList[_id].type;
        switch (type)
        {
            case "4":
                WordConfig.addUserItem("4_" + RoleLotteryList[_id].itemId);
                break;
            case "1":
                WordConfig.addUserItem("1_" + RoleLotteryList[_id].itemId + "_" + RoleLotteryList[_id].rewardNum);
                break;
            case "8":
                PetEggManager.GetInstance().onGotPetEgg(RoleLotteryList[_id].itemId);
                break;
            case "15":
                PlayerData.self.SetShoesUnlock(RoleLotteryList[_id].itemId);
                break;
            default:
                Debug.LogError("抽奖类型无判断！");
                break;
        }
    }
    /// <summary>
    /// Grants the exchangeReward string as is, the same string ShowResult splits for display.
    /// </summary>
    void SellItemById(int id)
    {
        WordConfig.addUserItem(RoleLotteryList[id].exchangeReward);
    }
    /// <summary>
    /// Static prize table shared by all methods here; item ids and getId values are indexes into
    /// it.
    /// </summary>
    public static List<RoleLotteryData> RoleLotteryList = new List<RoleLotteryData>();
    public static string serverAtlas = "RoleLotteryAtlas";

    /// <summary>
    /// Set by doOnGotPetModelAni and destroyed by HidePrizeModel.
    /// </summary>
    private GameObject m_PetModel = null;
    private GameObject m_RoleModel = null;
    private GameObject m_ShoesModel = null;
}
/// <summary>
/// Draw settings parsed from the server string.
/// </summary>
[Serializable]
public class RoleLotteryServerDate
{
    public bool Is_SureGetPrize;
    public AwardType LotteryCostType;
    public int LotteryCostNum;

    /// <summary>
    /// Expects "costType_costNum,flag", for example "2_50,1" gives cost type 2, cost 50 and a
    /// guaranteed prize. An empty string logs and leaves the fields unchanged, while a string
    /// missing parts or holding non-numbers makes the parse throw.
    /// </summary>
    public void AnalysisData(string _data)
    {
        if (string.IsNullOrEmpty(_data))
        {
            Debug.LogError("the RoleLotteryServerDate is null");
            return;
        }
        string[] sereverDate = _data.Split(',');
        string[] dateCost = sereverDate[0].Split('_');
        LotteryCostType = (AwardType)int.Parse(dateCost[0]);
        LotteryCostNum = int.Parse(dateCost[1]);

        // Only the flag value 1 turns on the guaranteed prize.
        Is_SureGetPrize = (int.Parse(sereverDate[1]) == 1);
    }
}
/// <summary>
/// Per-column draw state read and written by Update, FinshShowGet and MoveToFixPosition.
/// </summary>
[Serializable]
public class RoleLotteryAnimationControl
{
    public Transform whichGroup;
    public int getId;
    public bool isAnimation;
    public float aniTime;
    public bool isNeedSpeedUp;
    public bool isStopMove;   
    /// <summary>
    /// Sets the group, animating flag, hold time and speed-up flag; getId and isStopMove are left
    /// as they are.
    /// </summary>
    public void SetDate(Transform whGroup,bool isAni,float time,bool isSpeedUp)
    {
        whichGroup = whGroup;
        isAnimation = isAni;
        aniTime = time;
        isNeedSpeedUp = isSpeedUp;
    }
}
/// <summary>
/// Inspector references for the result view.
/// </summary>
[Serializable]
public class RoleLotteryResultPanel
{
    public GameObject PanelAll;
    public UISprite SpriteGet;
    public Transform RContain3D;
    public UISprite RSprite2D;
    public GameObject OwnToShow;
    public UILabel ExchangeLabel;
    public UISprite ExchangeType;
    /// <summary>
    /// Role and shoe model arrays are indexed by the prize's itemId.
    /// </summary>
    public GameObject[] m_RoleModels;
    public GameObject[] m_ShoesModels;
    public Transform m_PetModelFather;
}
