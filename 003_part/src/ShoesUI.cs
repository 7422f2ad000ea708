/*
 * Shows, buys and upgrades shoes. Static lookups load two JSON configs into caches on first use
 * and answer queries by id, bound role or level; GetShoesAdd uses them to report a shoe's bonus.
 * Show takes the shoe bound to RoleUI's current role, hides pooled models, redraws the info,
 * builds one node per configured shoe and places the marker. Spending coin or diamond dispatches
 * "SHOES_UPGRADE_EVENT", and OnShoesDataChange then writes the new state into PlayerData, sends a
 * cost log and redraws. Swipes and arrow buttons move through shoes by id, and that id is also
 * used as the node's child index, so ids are expected to run from 0 to count−1.
 */
using ModuleCommLib;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 有关于ShoesUI界面显示索引
/// 1.主界面 2.LoadingUI显示鞋子是否开启  3.玩家死亡时显示加成
/// </summary>
public class ShoesUI : MonoBehaviour
{
    #region ShoesUI,静态变量以及UI引用
    //有关鞋子模型显示
    public static string Name = "ShoesUI";//该界面名字
    public const string pathModel = "Shoes/Prefab/";//鞋子模型路径
    public const string strModel = "shoes_";//鞋子模型前缀

    public static string CfgName = @"ShoesConfig";//鞋子静态数据路径
    /// <summary>
    /// This is the raw list filled by FileUtil.loadConfig. configs is rebuilt from it and keyed by
    /// id.
    /// </summary>
    private static List<ShoesItem> tempCfg = new List<ShoesItem>();//临时列表，用于存储读取的json中鞋子的配置数据。
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so two config entries with the same id make LoadCfg
    /// fail.
    /// </summary>
    private static Dictionary<int, ShoesItem> configs = new Dictionary<int, ShoesItem>();//不同鞋子类型的存储表，键值为id

    public static string CfgName2 = @"ShoesUpgradeConfig";//鞋子升级配置文件路径
    /// <summary>
    /// This list is never indexed. GetLevelDataByIdAndLevel scans it linearly for a matching id and
    /// level.
    /// </summary>
    private static List<ShoesItemUpgrade> tempCfg2 = new List<ShoesItemUpgrade>();//加载后等级的储存。

    public static ShoesUI instance;//单例
    public int roleId;//对应人物的id，方便取得具体人物
    public ShoesItem curItem;//显示界面中的鞋子
    public ShoesItemUpgrade curItemUpgrade;//显示界面中的鞋子等级
    /// <summary>
    /// RandomToChangeButtonPosition sets this to true when it swaps the two buttons' contents.
    /// OnButtonUpgrade and OnButtonUnpgradeMax read it so each button does what it currently shows.
    /// </summary>
    public bool isChangeButton = false;//是否把显示的价格交换
    public ShoesUIShow myShow;//界面中所需的UI引用

    /// <summary>
    /// Keyed by shoe id. LoadShoesModel creates each model once and reuses it afterward, and
    /// HideShoesModel and SwitchToShoes only deactivate models.
    /// </summary>
    public Dictionary<int, GameObject> ShoesPools = new Dictionary<int, GameObject>();//有关鞋子的池子，因为每次都刷新，使用池子存储起来提高运行时性能

    /// <summary>
    /// This reads configs without loading it, so it is 0 until a static lookup has run.
    /// SwitchToShoes takes a modulo by it and relies on Show's Init having loaded the config.
    /// </summary>
    public int shoesCount { get { return configs.Count; } }//鞋子数量，返回配置鞋子的个数

    public GameObject EffectUpgrade;//特效：升级选中鞋子时的特效
    public Transform Pools;//鞋子模型的池子。特殊引用

    private string showName;//解锁提示中的鞋子名称

    //图标资源路径
    private string pathShoesIcon = "Shoes/icon/";
    private string strShoesIcon = "shoes_icon_";
    private string pathHeroIcon = "Shoes/hero/";
    private string strHeroIcon = "shoes_hero_";
    private string levelMaxName = "升满级";

    //金币、钻石图标名
    private const string coinSpriteName = "201406191623";
    /// <summary>
    /// PriceButtonSet shows the currency icon only when priceType equals one of these two names.
    /// </summary>
    private const string diamondSpriteName = "201406191621";

    //星级对象池
    private List<GameObject> poolBottomSp = new List<GameObject>();
    /// <summary>
    /// poolBottomSp holds background slots for transQualityMax and poolUnderSp holds filled stars
    /// for transQuality. SetObjToPools fills both pools and SetProperty takes from them.
    /// </summary>
    private List<GameObject> poolUnderSp = new List<GameObject>();

    //本次付款的类型和价格
    private AwardType payType;
    /// <summary>
    /// DealPay sets payType and payPrice before spending, and OnShoesDataChange reads them for the
    /// log. PayMaxSuccess does not set them, so its event logs whatever the last DealPay left, or
    /// the initial values.
    /// </summary>
    private int payPrice = 0;

    //上传log记录
    private string shoesUnlockLog = "41";//用于发送日志事件（"41XX"购买鞋子）
    /// <summary>
    /// The level is appended as it is: level 3 gives 4123 and level 10 gives 41210.
    /// </summary>
    private string shoesUpgradeLog = "412";//用于发送日志事件（"412X"升级鞋子）
    #endregion

    #region 读取鞋子模型
    /// <summary>
    /// 从Json表中读取数据的方法
    /// </summary>
    private static void LoadCfg()
    {
        // tempCfg is filled by reference.
        FileUtil.loadConfig<List<ShoesItem>>(CfgName, ref tempCfg);

        // configs is recreated before filling, so a second load does not hit duplicate keys from
        // the first.
        configs = new Dictionary<int, ShoesItem>();

        foreach (ShoesItem temp in tempCfg)
        { 
            configs.Add(temp.id, temp);//列表存储类型，表存储种类，id做索引
        }
    }
    /// <summary>
    /// 查找鞋子Id的数据：通过Id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShoesItem GetShoesItemById(int id)
    {
        // Loading is triggered only by an empty cache, so a config with no entries is read again
        // on every call.
        if (!(configs.Count > 0))
        {
            LoadCfg();
        }
        ShoesItem shoesItem = null;
        // Returns null when no shoe has this id.
        foreach (KeyValuePair<int, ShoesItem> config in configs)
        {
            if (config.Value.id == id)
            {
                shoesItem = config.Value;
                break;
            }
        }
        return shoesItem;
    }

    /// <summary>
    /// 查找鞋子Id的数据：通过角色Id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static ShoesItem GetShoesItemByBindId(int roleId)
    {
        if (!(configs.Count > 0))//默认读取
        {
            LoadCfg();
        }
        ShoesItem shoesItem = null;
        foreach (KeyValuePair<int, ShoesItem> config in configs)
        {
            // Returns the first shoe whose bindRoleId matches, or null when the role has none.
            if (config.Value.bindRoleId == roleId)
            {
                shoesItem = config.Value;
                break;
            }
        }
        return shoesItem;
    }

    /// <summary>
    /// 读取当前鞋子存储表的长度
    /// </summary>
    /// <returns></returns>
    public static int GetShoesCount()
    {
        if (!(configs.Count > 0))
        {
            LoadCfg();
        }
        return configs.Count;
    }
    #endregion

    #region 读取鞋子等级
    /// <summary>
    /// 读取鞋子等级的配置数据操作
    /// </summary>
    private static void LoadCfg2()
    {
        FileUtil.loadConfig<List<ShoesItemUpgrade>>(CfgName2, ref tempCfg2);
    }

    /// <summary>
    /// 通过ID和等级去查找鞋子等级的方法
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static ShoesItemUpgrade GetLevelDataByIdAndLevel(int id, int level)
    {
        if (!(tempCfg2.Count > 0))
        {
            LoadCfg2();
        }
        ShoesItemUpgrade levelData = null;
        foreach (ShoesItemUpgrade temp in tempCfg2)
        {
            // Both id and curLevel must match. Returns null when the level is missing from the
            // upgrade table.
            if (temp.id == id && temp.curLevel == level)
            {
                levelData = temp;
                break;
            }
        }
        return levelData;
    }

    #endregion

    #region 读取鞋子加成
    //鞋子加成需要对五个功能界面取得鞋子等级，从而获得效果加成，这是个静态方法
    /// <summary>
    /// 获得鞋子加成情况
    /// </summary>
    /// <param name="shoesId"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static float GetShoesAdd(int shoesId, ShoesAddType type)
    {
        // The argument is looked up as a bound role id, not as a shoe id.
        ShoesItem shoesData = GetShoesItemByBindId(shoesId);
        bool isUnlock = PlayerData.self.IsShoesUnlock(shoesData.id);
        // Returns addNum only when the shoe is unlocked and its current level's addType equals the
        // requested type; otherwise it returns 0. For example, a row with addType 吸铁石 gives 0 when
        // 结算金币加成 is requested.
        if (isUnlock)
        {
            int level = PlayerData.self.GetShoesLevel(shoesData.id);
            ShoesItemUpgrade levelData = GetLevelDataByIdAndLevel(shoesData.id, level);
            if (levelData.addType == (int)type)
            {
                return levelData.addNum;
            }
        }
        return 0;
    }
    #endregion

    #region  显示
    /// <summary>
    /// 外部显示接口
    /// </summary>
    public static void Show()
    {
        UIManager.self.ShowPanel(UIManager.self.ShoesUI);
        // Init must set curItem first, because every later step reads it. HideShoesModel
        // deactivates the previous shoe's model before ReflashUI activates the current one.
        instance.Init();
        instance.HideShoesModel();
        instance.ReflashUI();

        // The node count comes from configs, which Init's lookup has just loaded.
        instance.GenerateNode();//生成节点
        instance.SetCurNode(instance.curItem.id);//节点位置
        MusicManager.self.PlayShoesTipMusic(instance.curItem.id);//音乐配置
    }
    #endregion

    #region  物体状态
    /// <summary>
    /// 因为是单例对象,初始化时赋值，防止出错
    /// </summary>
    void Awake()
    {
        // Listeners are added here and removed in OnDestroy, so they follow the object's lifetime
        // rather than the panel's visibility.
        instance = this;
        //都需要刷新数据,刷新鞋子购买情况
        GameEventDispatcher.addListener("SHOES_UPGRADE_EVENT", new OnGameEvent(OnShoesDataChange));//升级
        //刷新货币量
        GameEventDispatcher.addListener("ItemCountChangedEvent", new OnGameEvent(OnCoinOrDiamondChange));//进行购买鞋子界面

    }


    void OnDestroy()
    {
        GameEventDispatcher.removeListener("SHOES_UPGRADE_EVENT", new OnGameEvent(OnShoesDataChange));
        GameEventDispatcher.removeListener("ItemCountChangedEvent", new OnGameEvent(OnCoinOrDiamondChange));

    }

    /// <summary>
    /// 对于事件的监听，当前的shoesui脚本处于未激活的状态，那么当监听到事件时，会对脚本进行激活
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="gameEvent"></param>
    public void OnShoesDataChange(object obj, GameEvent gameEvent)
    {
        CostType logCostType = CostType.None;

        // Converts the payType recorded by the last DealPay into the log's CostType. Any other
        // value stays None.
        if (payType == AwardType.金币)
        {
            logCostType = CostType.Coin;
        }
        else if (payType == AwardType.钻石)
        {
            logCostType = CostType.Diamond;
        }

        // The handler assumes every event on this name is a ShoesEvent.
        ShoesEvent data = (ShoesEvent)gameEvent;

        if (data.isUnlock)
        {
            MusicManager.self.PlayShoesBuy(MusicManager.self.shoesUnlockSuccess);//解锁
            PlayerData.self.SetShoesUnlock(data.id);
            string shoesLog = shoesUnlockLog;
            // Pads ids below 10 with a zero so the log id always has four digits, for example 41 +
            // "07".
            if (data.id > 9)
                shoesLog += data.id;
            else
                shoesLog += "0" + data.id;

            //Action Log：购买鞋子
            SendLogManager.instance.SendCostLog(int.Parse(shoesLog), payPrice, logCostType);
        }
        else
        {
            MusicManager.self.PlayShoesBuy(MusicManager.self.shoesUpgrade);//升级
            // The level comes from the event, so PayMaxSuccess stores upgradeLevelMax directly.
            PlayerData.self.SetShoesLevel(data.id, data.level);
            //Action Log：升级鞋子
            SendLogManager.instance.SendCostLog(int.Parse(shoesUpgradeLog + data.level), payPrice, logCostType);
        }
        // Redrawing here refreshes the buttons and stars for the new level, because ReflashUI
        // reloads curItemUpgrade from PlayerData.
        instance.ReflashUI();
        //进行显示：显示已购买的鞋子
        UIHouse.instance.SetShoesShowAndHide(data.id, PlayerData.self.IsShoesUnlock(data.id));
    }

    public void OnCoinOrDiamondChange(object obj, GameEvent gameEvent)
    {
        ReflashCoinAndDiamond();
    }
    #endregion

    #region  界面刷新

    /// <summary>
    /// 默认isCur是true
    /// </summary>
    private void Init()
    {
        // A role with no bound shoe gives null here, and the next line then throws a
        // NullReferenceException.
        roleId = RoleUI.self.curRoleId;
        curItem = GetShoesItemByBindId(roleId);
        int level = PlayerData.self.GetShoesLevel(curItem.id);
        curItemUpgrade = GetLevelDataByIdAndLevel(curItem.id, level);
    }
    /// <summary>
    /// 统一整理脚本入口
    /// </summary>
    public void ReflashUI()
    {
        // The level is re-read on every call, because upgrades and SwitchToShoes both change what
        // curItemUpgrade must be.
        int level = PlayerData.self.GetShoesLevel(curItem.id);
        curItemUpgrade = GetLevelDataByIdAndLevel(curItem.id, level);
        ShoesUIInfo();
        LoadShoesModel();
        ReflashCoinAndDiamond();
    }
    //切换鞋子事件：当鼠标滑动时
    private Vector2 mouse = Vector2.zero;
    /// <summary>
    /// mouse is the swipe start point, and Vector2.zero means none is set. mouseUp is the reference
    /// axis, angleValue is the dot-product limit and length is the minimum horizontal travel in
    /// pixels.
    /// </summary>
    private Vector2 mouseUp = Vector2.up;
    private float angleValue = 0.6f;
    private float length = 20f;
    /// <summary>
    /// 避免在鼠标抬起前，多次切换鞋子。
    /// </summary>
    private bool active = true;
    /// <summary>
    /// active is cleared after a switch and set again only when no finger touches the screen, so
    /// one swipe switches only once.
    /// </summary>
    private void Update()
    {
        // With two or more fingers nothing changes, and the stored start point is kept.
        int fingerCount = Input.touchCount;
        if (fingerCount == 0)
        {
            mouse = Vector2.zero;
            active = true;
        }
        else if (fingerCount == 1 && active)
        {
            Touch touch = Input.GetTouch(0);
            // On Began, Ended and Canceled the start point jumps to the current position, so that
            // frame's delta is zero and it cannot trigger a switch.
            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                mouse = touch.position;
            }
            if (mouse != Vector2.zero)
            {
                Vector2 mouseNew = touch.position;
                // The dot product with the up vector is the cosine of the angle from vertical, and
                // the test requires it to lie between −0.6 and 0.6. For example, a move of 30 px
                // left and 5 px up normalizes to about (−0.986, 0.164), which gives 0.164 and
                // passes.
                float value = Vector2.Dot(mouseUp, (mouseNew - mouse).normalized);
                if ((value > -angleValue) && (value < angleValue))
                {
                    // Moving left by 20 px or more shows the next shoe, and moving right shows the
                    // previous one.
                    if ((mouse.x - mouseNew.x) >= length)
                    {
                        SwitchToShoes(true);
                        active = false;
                    }
                    else if ((mouseNew.x - mouse.x) >= length)
                    {
                        SwitchToShoes(false);
                        active = false;
                    }
                }
            }
            else
            {
                // When no start point is stored, for example after a switch, the current position
                // becomes the start point.
                mouse = touch.position;
            }

        }
    }

    /// <summary>
    /// 生成节点
    /// </summary>
    private void GenerateNode()
    {
        // Former children are collected last-first and detached, so they can be reattached one by
        // one in pool order. Clones of nodeBackPrefab are made only when the pool runs out.
        List<GameObject> pools = new List<GameObject>();
        for (int i = myShow.transNodes.childCount - 1; i >= 0; i--)
        {
            pools.Add(myShow.transNodes.GetChild(i).gameObject);
        }
        myShow.transNodes.DetachChildren();//移除后需要进行排序，clear后又可能object被销毁。

        GameObject tempData = null;
        // Builds one node per configured shoe, so the child index matches the shoe id order used
        // by SetCurNode and SwitchToShoes.
        for (int i = 0; i < configs.Count; i++)
        {
            if (pools.Count > 0)
            {
                tempData = pools[0];
                pools.RemoveAt(0);
                tempData.transform.parent = myShow.transNodes;
            }
            else
            {
                tempData = PlayerData.Generate(myShow.nodeBackPrefab, myShow.transNodes);
            }
            tempData.SetActive(true);
        }
        // Hides the template so that only the active nodes show, then UIGrid lays them out.
        myShow.nodeBackPrefab.gameObject.SetActive(false);
        myShow.transNodes.GetComponent<UIGrid>().Reposition();
    }

    private void SetCurNode(int index)
    {
        // The shoe id is used as a child index, so an id at or beyond the node count is out of
        // range.
        myShow.node.transform.parent = myShow.transNodes.GetChild(index);
        myShow.node.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 在生成一个前隐藏其他模型的方法
    /// </summary>
    private void HideShoesModel()
    {
        // Models are only deactivated and stay in ShoesPools for reuse.
        foreach (KeyValuePair<int, GameObject> OneShoesModel in ShoesPools)
        {
            OneShoesModel.Value.SetActive(false);
        }
    }
    /// <summary>
    /// 纯文本刷新
    /// </summary>
    private void ReflashCoinAndDiamond()
    {
        myShow.coin.text = "" + PlayerData.Coin;
        myShow.diamond.text = "" + PlayerData.Diamond;
    }

    /// <summary>
    /// 鞋子界面信息显示
    /// </summary>
    private void ShoesUIInfo()
    {
        // The two star templates are hidden so that only their clones show.
        myShow.spStar.gameObject.SetActive(false);
        myShow.spBackground.gameObject.SetActive(false);
        myShow.tital.text = curItem.name;//名称
        // Both panels use the same icon path, for example id 3 gives "Shoes/icon/shoes_icon_3".
        myShow.curProperty.icon.mainTexture = Resources.Load(pathShoesIcon + strShoesIcon + curItem.id, typeof(Texture2D)) as Texture2D;
        myShow.nextProperty.icon.mainTexture = Resources.Load(pathShoesIcon + strShoesIcon + curItem.id, typeof(Texture2D)) as Texture2D;
        // Existing stars in both panels are returned to the pools before SetProperty takes from
        // them. Reversing the order would stack new stars on top of old ones.
        SetObjToPools(myShow.curProperty.transQualityMax, poolBottomSp);
        SetObjToPools(myShow.nextProperty.transQualityMax, poolBottomSp);
        SetObjToPools(myShow.curProperty.transQuality, poolUnderSp);
        SetObjToPools(myShow.nextProperty.transQuality, poolUnderSp);
        SetProperty(myShow.curProperty, true);//属性（星星）
        SetProperty(myShow.nextProperty, false);
        SetMiddleStar();
        myShow.desc.text = curItem.desc;//当前描述
        SetPlusInfo();//加成简述
        //专属
        RoleConfig role = RoleManager.self.GetRoleConfig(curItem.bindRoleId);//设置人名
        myShow.heroName.text = role.name + "专属";
        myShow.smallIcon.mainTexture = Resources.Load(pathHeroIcon + strHeroIcon + curItem.id, typeof(Texture2D)) as Texture2D;
        myShow.smallIcon.MakePixelPerfect();
        //按钮
        SetButtonLogic();

    }
    /// <summary>
    /// 回收对象到池子中。
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="list"></param>
    private void SetObjToPools(Transform trans, List<GameObject> list)
    {
        GameObject temp = null; ;
        // Iterates from the last child because each reparent removes a child, and counting down
        // keeps the remaining indices valid.
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            temp = trans.GetChild(i).gameObject; temp.SetActive(false);
            temp.transform.parent = Pools;
            list.Add(temp);
        }
    }
    /// <summary>
    /// 品质额外设置
    /// </summary>
    /// <param name="show"></param>
    /// <param name="isCur"></param>
    private void SetProperty(ShoesPropertyShow show, bool isCur)
    {
        GameObject go = null;

        int quality;
        // The current panel uses the current level's quality. The other panel uses the quality of
        // the row at upgradeLevelMax.
        if (isCur)//是否是当前鞋子等级
        {
            quality = curItemUpgrade.quality;
        }
        else
        {
            //下一等级读取最大等级的
            ShoesItemUpgrade curLevelDate = GetLevelDataByIdAndLevel(curItem.id, curItem.upgradeLevelMax);
            quality = curLevelDate.quality;

        }
        // Places qualityMax background slots first, then quality filled stars in a second grid.
        for (int i = 0; i < curItem.qualityMax; i++)
        {
            if (poolBottomSp.Count > 0)
            {
                go = poolBottomSp[0];
                go.transform.parent = show.transQualityMax;
                poolBottomSp.RemoveAt(0);
            }
            else
            {
                go = PlayerData.Generate(myShow.spBackground.gameObject, show.transQualityMax);
            }
            go.SetActive(true);
        }
        UIGrid grid1 = show.transQualityMax.GetComponent<UIGrid>();
        grid1.Reposition();
        for (int i = 0; i < quality; i++)
        {
            if (poolUnderSp.Count > 0)
            {
                go = poolUnderSp[0];
                go.transform.parent = show.transQuality;
                poolUnderSp.RemoveAt(0);
            }
            else
            {
                go = PlayerData.Generate(myShow.spStar.gameObject, show.transQuality);
            }
            go.SetActive(true);
        }
        show.transQuality.GetComponent<UIGrid>().Reposition();
        Vector3 pos = show.transQuality.transform.localPosition;
        // This simplifies to po = (qualityMax−1)·cellWidth/2. With 5 slots and a 40 px cell it
        // gives −80, and with 4 slots it gives −60. That is the centre of the first background
        // slot when that row is centred, so the filled stars start there.
        int oi = curItem.qualityMax % 2;
        int oi1 = curItem.qualityMax / 2;
        float po = oi1 * grid1.cellWidth;
        po += (oi - 1) * (grid1.cellWidth / 2);
        show.transQuality.transform.localPosition = new Vector3(-po, pos.y, pos.z);
    }

    /// <summary>
    /// 中间是判断，前面是最大星级，后面是星级
    /// </summary>
    private void SetMiddleStar()
    {
        // The middle row is cleared and regenerated on every refresh instead of pooled. It uses
        // the same offset formula as SetProperty.
        PlayerData.Clear(myShow.transStarBackground);
        PlayerData.Clear(myShow.transStar);
        GameObject go = null;
        int quality = curItemUpgrade.quality;
        for (int i = 0; i < curItem.qualityMax; i++)
        {
            go = PlayerData.Generate(myShow.spBackground.gameObject, myShow.transStarBackground);
            go.SetActive(true);
            go.GetComponent<UISprite>().MakePixelPerfect();
        }
        UIGrid grid = myShow.transStarBackground.GetComponent<UIGrid>();
        grid.Reposition();
        for (int i = 0; i < quality; i++)
        {
            go = PlayerData.Generate(myShow.spStar.gameObject, myShow.transStar);
            go.SetActive(true);
            go.GetComponent<UISprite>().MakePixelPerfect();
        }
        myShow.transStar.GetComponent<UIGrid>().Reposition();
        Vector3 pos = myShow.transStar.transform.localPosition;
        int oi = curItem.qualityMax % 2;
        int oi1 = curItem.qualityMax / 2;
        float po = oi1 * grid.cellWidth;
        po += (oi - 1) * (grid.cellWidth / 2);
        myShow.transStar.transform.localPosition = new Vector3(-po, pos.y, pos.z);
    }
    /// <summary>
    /// 属性加成
    /// </summary>
    private void SetPlusInfo()
    {
        string strPlusInfo = "";
        // A locked shoe shows unlockDesc. An unlocked shoe whose addType matches no case gets an
        // empty text.
        bool isUnlock = PlayerData.self.IsShoesUnlock(curItemUpgrade.id);
        if (isUnlock)
        {
            switch ((ShoesAddType)curItemUpgrade.addType)
            {
                case ShoesAddType.吸铁石:
                    strPlusInfo = "吸铁石道具持续时间+" + curItemUpgrade.addNum + "秒";
                    break;
                case ShoesAddType.开场飞行:
                    strPlusInfo = "开场飞行道具持续时间+" + curItemUpgrade.addNum + "秒";
                    break;
                case ShoesAddType.结算分数加成:
                    strPlusInfo = "结算分数加成+" + curItemUpgrade.addNum + "%";
                    break;
                case ShoesAddType.结算金币加成:
                    strPlusInfo = "结算金币加成+" + curItemUpgrade.addNum + "%";
                    break;
                default:
                    break;
            }
        }
        else
        {
            strPlusInfo = curItem.unlockDesc;
        }
        myShow.labPlus.text = strPlusInfo;
    }

    /// <summary>
    /// 按钮逻辑
    /// </summary>
    private void SetButtonLogic()
    {
        // Each button starts with its own data. RandomToChangeButtonPosition may swap them after
        // this.
        isChangeButton = false;
        myShow.btnUpgrade.btn.gameObject.SetActive(true);
        bool upgradeActive = true;

        string curInfo = "";
        string curPrice = "";
        string curPriceType = "";
        if (!PlayerData.self.IsShoesUnlock(curItem.id))
        {
            // A locked shoe's price comes from buy item 630 plus its id, for example id 2 gives
            // 632.
            BuyItem itemCur = PaymentManagerDemo.instance.getBuyItem(630 + curItem.id);
            curPrice = itemCur.getPrice1() + "";//价格
            if ((PlatformSDKManager.instance.aldeniaSdk.UseValidateUI()) || PlatformSDKManager.instance.aldeniaSdk.IsOppoChannel())
            {
                curInfo = "购买";
            }
            else
            {
                curInfo = "解锁";
            }
            curPriceType = WordConfig.getRoleCostSpriteName(itemCur.getCostType1());
        }
        else
        {
            // The current level's row holds the price of reaching the next level, and DealPay
            // charges the same price.
            if (curItemUpgrade.curLevel < curItem.upgradeLevelMax)
            {
                curPrice = curItemUpgrade.price + "";
                curInfo = "升级";
                //下个等级的类型
                if (curItemUpgrade.priceType == (int)AwardType.金币)
                    curPriceType = coinSpriteName;
                else if (curItemUpgrade.priceType == (int)AwardType.钻石)
                    curPriceType = diamondSpriteName;
            }
            else
            {
                curPrice = "";
                curInfo = "已满级";
            }
        }
        // The max-level button also shows for locked shoes, as long as their level is below
        // upgradeLevelMax.
        upgradeActive = curItemUpgrade.curLevel < curItem.upgradeLevelMax;
        // Both button data sets are kept in myShow so RandomToChangeButtonPosition can reapply
        // them swapped.
        myShow.dateUpgrade = new BtnCommonData()
        {
            labInfo = curInfo,
            priceType = curPriceType,
            priceNum = curPrice,
        };
        PriceButtonSet(myShow.btnUpgrade, myShow.dateUpgrade);

        myShow.btnUpgradeMax.btn.gameObject.SetActive(upgradeActive);
        if (upgradeActive)
        {
            BuyItem buyItemMax = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.鞋子一键满级);
            ChargeItem chargeItemMax = PaymentManagerDemo.instance.getChargeItem(buyItemMax.chargeId);
            // When either aldeniaSdk check is true, the price is merged into the label and
            // priceNum is empty. Otherwise they are split. Because priceType is empty in both
            // cases, the currency icon stays hidden.
            if ((PlatformSDKManager.instance.aldeniaSdk.UseValidateUI()) || PlatformSDKManager.instance.aldeniaSdk.IsOppoChannel())
            {
                myShow.dateUpgradeMax = new BtnCommonData()
                {
                    labInfo = chargeItemMax.price + "元" + levelMaxName,
                    priceType = "",
                    priceNum = "",
                };
            }
            else
            {
                myShow.dateUpgradeMax = new BtnCommonData()
                {
                    labInfo = levelMaxName,
                    priceType = "",
                    priceNum = chargeItemMax.price + "元",
                };

            }
            PriceButtonSet(myShow.btnUpgradeMax, myShow.dateUpgradeMax);
        }
    }
    /// <summary>
    /// 鞋子模型刷新
    /// </summary>
    private void LoadShoesModel()
    {
        // Each model is created once from "Shoes/Prefab/shoes_<id>" and then reused. Its layer,
        // parent and local transform are reset on every refresh.
        GameObject go = null;

        //把对象添加到池子中，有则读取池中的objet，按照id进行对比获取
        if (ShoesPools.ContainsKey(curItem.id))
        {
            go = ShoesPools[curItem.id];
        }
        else
        {
            go = PlayerData.Generate(pathModel + strModel + curItem.id);
            ShoesPools.Add(curItem.id, go);
        }

        // NGUITools.SetLayer changes the layer of the whole model hierarchy.
        NGUITools.SetLayer(go, LayerMask.NameToLayer(LayerName.Shoes.ToString()));
        go.transform.parent = myShow.transShoes;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        go.transform.localScale = Vector3.one;
        go.gameObject.SetActive(true);
    }

    /// <summary>
    /// 改变按钮上的价格，信息
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="data"></param>
    private void PriceButtonSet(BtnConmmon btn, BtnCommonData data)
    {
        btn.btnLabel.text = data.labInfo;
        btn.btnPayNum.text = data.priceNum;
        UISprite sprite = btn.btnPayType;
        sprite.spriteName = data.priceType;
        // The icon shows only for the coin or diamond sprite names, and the number then moves
        // right by half the icon width (a 30 px icon gives x 15). Otherwise the number is centred
        // at 0.
        bool isTuJian = (data.priceType == coinSpriteName) || (data.priceType == diamondSpriteName);
        sprite.gameObject.SetActive(isTuJian);
        if (isTuJian)
        {
            Vector3 pos = btn.btnPayNum.transform.localPosition;
            float pop = sprite.width;
            btn.btnPayNum.transform.localPosition = new Vector3(pop / 2, pos.y, pos.z);
        }
        else
        {
            Vector3 pos = btn.btnPayNum.transform.localPosition;
            btn.btnPayNum.transform.localPosition = new Vector3(0, pos.y, pos.z);

        }
    }
    /// <summary>
    /// 前切换鞋子
    /// </summary>
    public void OnButtonPreShoes()
    {
        SwitchToShoes(false);
    }
    /// <summary>
    /// 后切换鞋子
    /// </summary>
    public void OnButtonNextShoes()
    {
        SwitchToShoes(true);
    }
    /// <summary>
    /// 切换鞋子逻辑：切换索引序列（切换当前鞋子，切换父节点，随机按钮位置）
    /// </summary>
    /// <param name="isRight"></param>
    public void SwitchToShoes(bool isRight)
    {
        // The current model is in ShoesPools because ReflashUI has already loaded it.
        ShoesPools[curItem.id].SetActive(false);

        int index = curItem.id;
        if (isRight)
        {
            index++;
            // Wraps forward: with 5 shoes, id 4 goes to 0.
            index = index % shoesCount;
        }
        else
        {
            index--;
            // Adding shoesCount keeps the value non-negative: from id 0, (−1+5)%5 gives 4.
            index = (index + shoesCount) % shoesCount;
        }
        // The computed index serves as the music id, the shoe id and the node's child index.
        MusicManager.self.PlayShoesTipMusic(index);
        curItem = GetShoesItemById(index);
        myShow.node.transform.parent = myShow.transNodes.GetChild(index);
        myShow.node.transform.localPosition = Vector3.zero;

        // ReflashUI has to come first, because RandomToChangeButtonPosition overwrites the labels
        // that SetButtonLogic has just written. Show never calls it, so a swap can only follow a
        // switch.
        ReflashUI();
        RandomToChangeButtonPosition();
    }

    /// <summary>
    /// 随机把按钮位置进行改变
    /// </summary>
    private void RandomToChangeButtonPosition()
    {
        // At max level the max-level button is hidden, so there is nothing to swap.
        if (curItemUpgrade.curLevel >= curItem.upgradeLevelMax)//满级不需要随机
            return;
        // Random.Range with int arguments excludes 100, so the swap has an even 50/50 chance.
        int ri = Random.Range(0, 100);
        if (ri>=50)
        {
            isChangeButton = true;
            // Only the displayed data is swapped. isChangeButton makes the click handlers follow
            // the swap.
            PriceButtonSet(myShow.btnUpgrade, myShow.dateUpgradeMax);
            PriceButtonSet(myShow.btnUpgradeMax, myShow.dateUpgrade);
        }
        else
        {
            isChangeButton = false;
        }
    }
    #endregion

    #region  付款
    /// <summary>
    /// 判断按钮逻辑
    /// </summary>
    public void OnButtonUpgrade()
    {
        // When the contents are swapped, this button shows the max-level offer, so it runs
        // DealMaxPay.
        if (isChangeButton)
        {
            DealMaxPay();
        }
        else
        {
            DealPay();
        }
    }
    /// <summary>
    /// 判断按钮逻辑
    /// </summary>
    public void OnButtonUnpgradeMax()
    {
        if (isChangeButton)
        {
            DealPay();
        }
        else
        {
            DealMaxPay();
        }
    }

    public void DealPay()
    {
        // chargeUI is set before any spending or payment prompt.
        PaymentManagerDemo.instance.chargeUI = UITag.鞋子界面;

        if (!PlayerData.self.IsShoesUnlock(curItem.id))//没有解锁时
        {
            BuyItem buyItem = PaymentManagerDemo.instance.getBuyItem(630 + curItem.id);
            int costNum = 0;
            payPrice = (int)buyItem.getPrice1();
            bool isFormCost = false;
            // An unlock event carries level 0, and OnShoesDataChange takes its isUnlock branch
            // without reading the level.
            int aimLevel = 0;

            // costNum is 2 for coin and 1 for diamond, and is passed only to lackCoinDiamond.Show.
            // With any other cost type nothing is spent, and payType keeps its earlier value.
            if (buyItem.getCostType1() == BuyCostType.金币)
            {
                costNum = 2;
                payType = AwardType.金币;
                isFormCost = PaymentManagerDemo.instance.costCoin(payPrice);
            }
            else if (buyItem.getCostType1() == BuyCostType.钻石)
            {
                costNum = 1;
                payType = AwardType.钻石;
                isFormCost = PaymentManagerDemo.instance.costDiamond(payPrice);
            }
            // Spending succeeded, but the unlock is written to PlayerData only by
            // OnShoesDataChange when it handles the dispatched event.
            if (isFormCost)
            {
                // Spending failed, so a charge item is chosen from payType and payPrice and
                // offered. Confirming runs DoPaymentAtConfirm, then startPayment, then
                // OnPayResult, which retries DealPay.
                GameEventDispatcher.dispatcherEvent(this, new ShoesEvent(curItem.id, true, aimLevel));
                if (EffectUpgrade != null)
                {
                    PlayerData.Generate(EffectUpgrade, transform);
                }
                else
                {
                    Debug.LogError("鞋子升级特效丢失");
                }
                showName = curItem.name;
                // showName is captured now, so the tip shown one second later still names this
                // shoe even if the player switches shoes in between.
                Invoke("ShowTip", 1);
            }
            else
            {
                //先拿到对应的金币钻石购买表
                ChargeItem chargeItem = PaymentManagerDemo.instance.GetBeyondChargeItemByAwardType(payType, payPrice);

                // Spending failed, so a charge item is chosen from payType and payPrice and
                // offered. Confirming runs DoPaymentAtConfirm, then startPayment, then
                // OnPayResult, which retries DealPay.
                UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(chargeItem.chargeId), chargeItem.chargeId, DoPaymentAtConfirm, BuyType.None, costNum);


            }
        }
        else
        {
            // The level is read from PlayerData rather than curItemUpgrade, but the price still
            // comes from curItemUpgrade.
            int curLevel = PlayerData.self.GetShoesLevel(curItem.id);
            if (curLevel < curItem.upgradeLevelMax)//更新到等级时，就不显示了
            {
                bool isFormCost = false;
                payType = (AwardType)curItemUpgrade.priceType;//购买类型
                payPrice = curItemUpgrade.price;//价格

                int costNum = 0;
                if (payType == AwardType.金币)
                {
                    costNum = 2;
                    isFormCost = PaymentManagerDemo.instance.costCoin(payPrice);
                }
                else if (payType == AwardType.钻石)
                {
                    costNum = 1;
                    isFormCost = PaymentManagerDemo.instance.costDiamond(payPrice);
                }

                if (isFormCost)
                {
                    // Requests exactly one level up. The listener stores it and redraws.
                    GameEventDispatcher.dispatcherEvent(this, new ShoesEvent(curItem.id, false, curLevel + 1));
                    if (EffectUpgrade != null)
                    {
                        PlayerData.Generate(EffectUpgrade, transform);
                    }
                    else
                    {
                        Debug.LogError("鞋子升级特效丢失");
                    }
                }
                else
                {
                    // Uses the same shortage path as the unlock branch. After a successful
                    // payment, DealPay charges the upgrade again.
                    ChargeItem chargeItem = PaymentManagerDemo.instance.GetBeyondChargeItemByAwardType(payType, payPrice);
                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(chargeItem.chargeId), chargeItem.chargeId, DoPaymentAtConfirm, BuyType.None, costNum);

                }
            }
            else
            {
                //已满级
                UIManager.self.showAlertTip("该鞋子已升至满级！", 3.3f);
            }
        }
    }
    public void DealMaxPay()
    {
        PaymentManagerDemo.instance.chargeUI = UITag.鞋子界面;

        // Guards against the max-level purchase when the shoe is already at upgradeLevelMax.
        if (curItemUpgrade.curLevel >= curItem.upgradeLevelMax)
        {
            Debug.LogError("检查为什么一键满级按钮没关闭");
        }
        else
        {
            PaymentManagerDemo.instance.onPayEquips(628, false);
        }
    }
    private void ShowTip()
    {
        UIManager.self.showAlertTip("恭喜解锁：" + showName, 3.3f);
    }

    /// <summary>
    /// 内购升级，会回调
    /// </summary>
    /// <param name="id"></param>
    public void DoPaymentAtConfirm(string id)
    {
        // int.Parse throws a FormatException when id is not numeric.
        int chargeid = int.Parse(id);
        PaymentManagerDemo.instance.paymentSdk.startPayment(chargeid, OnPayResult);
    }

    public void OnPayResult(int result)
    {
        // Every result is forwarded to onPaymentResult. Only result 1 reruns DealPay, which spends
        // the topped-up currency on the same unlock or upgrade.
        PaymentManagerDemo.instance.onPaymentResult(result);
        //此处目前只是处理支付成功情况 ，失败情况未来根据产品需要逐步处理。
        if (result == 1)
        {
            DealPay();
        }
    }

    public void PayMaxSuccess()
    {
        // Goes straight to upgradeLevelMax through the same event and listener as a normal
        // upgrade.
        GameEventDispatcher.dispatcherEvent(this, new ShoesEvent(curItem.id, false, curItem.upgradeLevelMax));
    }
    #endregion

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.ShoesUI, false);
        // Passes the bound role of the shoe last shown, which may differ from the role the panel
        // opened with.
        RoleUI.self.ResetRoleByShoes(curItem.bindRoleId);
    }

    /// <summary>
    /// 鞋子礼包赠送Button
    /// </summary>
    public void OnButtonBuyGift()
    {
        // The gift panel opens only while at least one shoe is still locked. Otherwise the tap
        // does nothing.
        if (!PlayerData.self.IsShoesAllUnlock())
        {
            ShoesGiftUI.Show();
        }
    }

}
