/*
 * Runs a jewel-collecting activity. It loads a jewel drop table and a local reward table from
 * config, can take activity data from a server reply, and starts async image loads from that
 * reply. Jewel, pearl and daily pick counts live in PlayerPrefs as MD5Code-encoded strings; jewel
 * keys carry ActivityID, so each activity keeps its own totals, while pearls and daily counts use
 * one key per type. GetRandomItem draws a type by weighted rate within daily caps, AddJewelInGame
 * adds a jewel within the same caps, and the box methods compare owned jewels and pearls with
 * demands and deduct them. Awake sets the singleton and loads the configs, and Initialize must
 * supply jewelImpl before any date, animation or cost-log call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;

/// <summary>
/// One row of the jewel config. LoadCfg casts id to JewelType, mRate is a weight on the 0–100 scale
/// used by GetRandomItem, and mLimit is a daily cap where 0 means no cap.
/// </summary>
public class JewelItemFromList
{
    public int id;
    public float mRate;
    public int mLimit;
}

/// <summary>
/// Runtime form of a config row. mTodayCount is only a snapshot taken in LoadCfg; the pick and
/// limit checks read the live daily count from PlayerPrefs instead.
/// </summary>
public class JewelItem
{
    public JewelType mType;
    public float mRate;
    public int mLimit;
    public int mTodayCount;
}
/// <summary>
/// rate is a percentage weight for GetRandomJewelRewardItem, and rewardInfo is an item string in
/// the underscore form read by GetItemName and GetItemCount.
/// </summary>
public class JewelReward
{
    public float rate;
    public string rewardInfo;
}
/// <summary>
/// Activity fields that ParseDate fills from the reply's "data" object. FragImageUrl and
/// fragmentNames hold comma lists that are split later, and rewards holds the semicolon string read
/// by ParseReward.
/// </summary>
public class JewelDate
{
    public Texture gameIconTexture;

    public string id = "";

    public string title = "";
    public string rewardImageUrl = "";
    public string FragImageUrl = "";
    public string fragmentNames;
    public string rewards = "";
    public string iconUrl = "";
    public string gameIconUrl = "";
    public string text = "";
    
    public string isAbel = "";
}

public class JewelManager : MonoBehaviour {

    private const string CFG_NAME = "JewelCfg";
    private const string CFG_NAME_REWARD= "JewelRewardCfg";

    /// <summary>
    /// Number of coloured jewel types. Loops treat the type values 0 to typeCount-1 as these types
    /// in the order of demands, and pearls are not among them.
    /// </summary>
    private const int typeCount = 6;

    /// <summary>
    /// Set in Awake. Several methods reach mData and jewelImpl through this field rather than
    /// through this.
    /// </summary>
    public static JewelManager instance;
    /// <summary>
    /// Suffix on every jewel count key. "0000" stands for no open activity and is restored when the
    /// server says the activity is closed or the request fails.
    /// </summary>
    public string ActivityID = "0000";      //活动id号

    public int MaxCoinCount = 10;  //金币最大值
    public int MinCoinCount = 5;

    public int CoinCount; //随机金币数量
    
    public int minPineapple = 300;   //菠萝感谢翼
    public int maxPineapple = 320;

    public int PineappleCount;   //随机菠萝感谢翼

    public int minBanana = 450; //蕉萝粉丝翼
    public int maxBanana = 500;

    public int BananaCount;   //随机蕉萝粉丝翼

    public int minLollipop = 700; //愤怒绿龙棒棒糖
    public int maxLollipop = 720;

    public int LollipopCount;   //随机愤怒绿龙棒棒糖

    // The newer fruits use one fixed threshold each instead of a random range.
    public int Max_Pine_Apple_New = 350;    //菠萝
    public int PineAppleCountNew;

    public int Max_Straw_Berry_New = 550;   //草莓
    public int StrawBerryCountNew;

    public int Max_Straw_Orange_New = 750;  //橘子
    public int orangeCountNew;

    public int RedEnvelopeCount;    //红包间隔计数

    [HideInInspector]
    /// <summary>
    /// 是否开放活动
    /// </summary>
    public bool isOpenActivity = false;

    public bool isFromLackFragmentUI = false;

    public JewelInterface jewelImpl;

    /// <summary>
    /// 需求1级宝石数量
    /// </summary>
    public int redDemand = 1;
    /// <summary>
    /// 需求2级宝石数量
    /// </summary>
    public int yellowDemand = 1;
    /// <summary>
    /// 需求3级宝石个数
    /// </summary>
    public int blueDemand = 1;
    /// <summary>
    /// 需求4级宝石个数
    /// </summary>
    public int greenDemand = 1;
    /// <summary>
    /// 需求5级宝石个数
    /// </summary>
    public int cyanDemand = 1;
    /// <summary>
    /// 需求6级宝石个数
    /// </summary>
    public int purpleDemand = 1;

    /// <summary>
    /// 是否显示宝石领取状态
    /// </summary>
    public bool isShowJewelResultUI = false;
	/// <summary>
	/// 兑换比例  珍珠＝>宝石
	/// </summary>
	int exchangeRate = 10;
    /// <summary>
    /// 需求宝石数量[ 红，黄，蓝，绿，青，紫]
    /// </summary>
    public int[] demands = new int[]{1,1,1,1,1,1};
    
    /// <summary>
    /// Drop table in config order. IsAvailableType indexes it by type value, so the config rows
    /// must be ordered by type for that lookup to hit the right row.
    /// </summary>
    public List<JewelItem> jewelItems = new List<JewelItem>();
    /// <summary>
    /// Server reward pool, used while isOpenActivity is true. ParseReward only appends to it.
    /// </summary>
    public List<JewelReward> jRewardItems = new List<JewelReward>();
    /// <summary>
    /// Reward pool from the local config, used when no activity is open.
    /// </summary>
    public List<JewelReward> jRewardItemsFromLocal = new List<JewelReward>();
    
    /// <summary>
    /// ParseDate loads entries 0–5 as the six jewel textures, so the server list must hold at least
    /// six URLs.
    /// </summary>
    public string[] imageUrls;
    public string[] fragmentRealNames;

    /// <summary>
    /// Read once in Awake. Setting the PlayerPrefs flag later does not change it until the next
    /// Awake.
    /// </summary>
    private bool isFirstOpen;
    
    /// <summary>
    /// Jewels gained this session, indexed by type value. Its length comes from jewelItems.Count,
    /// and it is replaced whenever LoadCfg or resetGetJewelCount runs.
    /// </summary>
    public int[] getJewelCount;

    /// <summary>
    /// 是否从竖条进入游戏
    /// </summary>
    [HideInInspector]
    public bool isFromResultUI = false;
    [HideInInspector]
    public bool isFirstGetJewel;

    /// <summary>
    /// 界面宝石图片
    /// </summary>
    private string[] jewelSpriteNames = new string[]{"sjhd_1","sjhd_2", "sjhd_3", "sjhd_4", "sjhd_5", "sjhd_6","sjhd_7"};

    /// <summary>
    /// Stays null until ParseDate sees status "1". GetJewelStringData switches its output on this.
    /// </summary>
    public JewelDate mData;

    public Texture JewelButtonTex;
    public Texture RewardTex;
    public Texture rewardShowTex;

    /// <summary>
    /// Slots 0–5 are filled by the six image callbacks and read back by GetJewelPic.
    /// </summary>
    public Texture[] jewelTex;
	public UITexture mainUIJewelButtonTex;

    public string rewardInfoStr;

    /// <summary>
    /// Keyed by the numeric item id that the three lookup methods build from an item string.
    /// </summary>
    private Dictionary<int,string> spriteNames=new Dictionary<int,string>(){
        {2,"201406191623"},
        {3,"201406191621"},
        {9,"pingguo"},
        {10,"fengmiguan"},
        {12,"sjhd_7"},
        {18,"201406192003"},
        {19,"201406191639"},
        {20,"201406191638"},
        {31,"pet_fyh"},
        {32,"pet_jxxm"},
        {33,"pet_fyl"},
        {34,"pet_fth"},
        {35,"pet_xts"},
        {36,"pet_xem"},
        {37,"pet_jytm"},
        {38,"pet_rzm"},
        {41,"toux_x2"},
        {42,"toux_sd"},
        {43,"toux_swk"},
        {44,"toux_xm"},
        {45,"toux_lxl"},
        {46,"toux_yhy"},
        {47,"toux_hd"},
        {48,"toux_gtq"},
        {51,"201406191640"},
        {52,"201406191634"},
        {53,"201406191633"},
        {54,"201406231953"},
    };

    private Dictionary<int,string> rewardSpriteNames=new Dictionary<int,string>(){
        {2,"sjhd_pic_3"},
        {3,"sjhd_pic_5"},
        {9,"sjhd_pic_2"},
        {10,"sjhd_pic_1"},
        {18,"201406192003"},
        {19,"201406191639"},
        {20,"201406191638"},
        {43,"sjhd_pic_6"},
        {44,"sjhd_pic_8"},
        {51,"sjhd_pic_10"},
        {52,"sjhd_pic_11"},
        {53,"sjhd_pic_13"},
        {54,"sjhd_pic_12"},
    };

    /// <summary>
    /// Same keys as spriteNames plus 40. The lookups throw for any id missing from the table they
    /// use.
    /// </summary>
    private Dictionary<int,string> itemNames=new Dictionary<int,string>(){
        {2,"金币"},
        {3,"钻石"},
        {9,"苹果"},
        {10,"蜂蜜"},
        {12,"珍珠"},
        {18,"201406192003"},
        {19,"西瓜"},
        {20,"桃子"},
        {31,"风翼白虎"},
        {32,"机械熊猫"},
        {33,"福运青龙"},
        {34,"飞天小哈"},
        {35,"小天使"},
        {36,"小恶魔"},
        {37,"金翼天马"},
        {38,"忍者喵"},
        {40,"熊大"},
        {41,"熊二"},
        {42,"圣诞熊"},
        {43,"美熊王"},
        {44,"功夫熊猫"},
        {45,"李小熊"},
        {46,"太空熊"},
        {47,"海盗熊"},
        {51,"安全帽"},
        {52,"吸铁石"},
        {53,"开场飞行"},
        {54,"双倍金币"},

    };
    /// <summary>
    /// Scratch value shared by the three lookup methods. Each call overwrites it.
    /// </summary>
    private int spriteID;

    /// <summary>
    /// Holds the whole parsed reply at first, then is replaced by its "data" object.
    /// </summary>
    private Dictionary<string, object> json;

    /// <summary>
    /// 获取物品Name
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string GetItemName(string str){
        // Maps an item string to a table id. Prefix "1" adds 50 to the second part, "4" adds 40,
        // "8" adds 30, and any other first part is the id itself. Example: "1_3" gives 53 and
        // "4_4" gives 44.
        string[] s = str.Split('_');
        string item="";
        if(s[0]=="1"){
            spriteID=int.Parse(s[1])+50;
        }else if(s[0]=="4"){
            spriteID=int.Parse(s[1])+40;
        }else if(s[0]=="8"){
            spriteID=int.Parse(s[1])+30;
        }else{
            spriteID=int.Parse(s[0]);
            
        }
        // The Dictionary indexer throws KeyNotFoundException for an unmapped id. For example,
        // "1_9" gives 59, which no table contains.
        item=itemNames[spriteID];
        return item;
    }

    /// <summary>
    /// 获取物品Sprite
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public string GetItemSpriteName(string str){
        // Same id mapping as GetItemName, but against spriteNames, whose keys are not the same set
        // as itemNames.
        string[] s = str.Split('_');
        string item="";
        if(s[0]=="1"){
            spriteID=int.Parse(s[1])+50;
        }else if(s[0]=="4"){
            spriteID=int.Parse(s[1])+40;
        }else if(s[0]=="8"){
            spriteID=int.Parse(s[1])+30;
        }else{
            spriteID=int.Parse(s[0]);
            
        }
        item=spriteNames[spriteID];
        return item;
    }

    /// <summary>
    /// Same id mapping against the smaller reward sprite table. "1_4" gives 54, while "8_1" gives
    /// 31, which this table lacks, so it throws.
    /// </summary>
    public string GetRewardItemSpriteName(string str){
        string[] s = str.Split('_');
        string item="";
        if(s[0]=="1"){
            spriteID=int.Parse(s[1])+50;
        }else if(s[0]=="4"){
            spriteID=int.Parse(s[1])+40;
        }else if(s[0]=="8"){
            spriteID=int.Parse(s[1])+30;
        }else{
            spriteID=int.Parse(s[0]);
            
        }
        item=rewardSpriteNames[spriteID];
        return item;
    }

    /// <summary>
    /// 获取物品Num
    /// </summary>
    /// <returns></returns>
    public string GetItemCount(string info){
        // Only the first comma-separated entry counts. "2_500,3_10" returns "500", while prefixes
        // "4" and "8" always return "1".
        string[] rewardInfo = info.Split(',');
        
        string[] s = rewardInfo[0].Split('_');
        string num;
        if(s[0]=="1"){
            num = s[s.Length-1];
            return num;
        }else if(s[0]=="4"){
            return "1";
        }else if(s[0]=="8"){
            return "1";
        }else{
            num = s[s.Length-1];
            return num;
        }
    }
    /// <summary>
    /// Must run before anything that uses jewelImpl, such as AddJewelInGame, ResetLoginDay or
    /// DeductJewelAndPearl.
    /// </summary>
    public void Initialize(JewelInterface inter)
    {
        this.jewelImpl = inter;
        Debug.Log("jewelmanager--------ResetLoginDay");
    }

    /// <summary>
    /// Coroutine that fetches the activity data. A failed request marks the activity closed, and a
    /// successful one hands the body to ParseDate.
    /// </summary>
    IEnumerator GetJewelData()
    {
        Debug.Log("-----------------------ParseDate---------------------");
        string getUrl = "http://collection.example:8100/game/getCollectionData?" +
                            "app_id=YOUR_APP_ID&" +
                            "channel_id=9999999&" +
                            "versionCode=10&" +
                            "opName=MM";
        WWW www = new WWW(getUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            ParseDate(www.text);
        }
        else
        {
            isOpenActivity = false;
            ActivityID = "0000";
        }
    }
    public void ParseDate(string data)
    {
        json = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
        // The status is compared as text. Values other than "1" or "0" leave every field as it
        // was.
        if (String.Concat(json["status"]) == "1")
        {
            isOpenActivity = true;
            mData = new JewelDate();
            json = json["data"] as Dictionary<string, object>;

            mData.FragImageUrl = String.Concat(json["images"]);
            mData.gameIconUrl = String.Concat(json["game_icon"]);
            mData.iconUrl = String.Concat(json["icon"]);
            mData.id = String.Concat(json["id"]);

            mData.isAbel = String.Concat(json["isable"]);
            mData.text = String.Concat(json["text"]);
            mData.rewardImageUrl = String.Concat(json["reward_image"]);

            mData.rewards =String.Concat(json["reward"]);
            mData.fragmentNames =String.Concat(json["fragment_name"]);

            // ParseImageUrl has to run before the loads below, because they index imageUrls.
            ParseReward();
            ParseImageUrl();
            ParseFragementNames();
            // The game icon is requested only when its URL is longer than one character.
            if (instance.mData.gameIconUrl != "" && instance.mData.gameIconUrl.Length > 1)
            {
                FileLoader.instance.loadAsyncImage(instance.mData.gameIconUrl, onImgLoaded);
            }

            // Loads are asynchronous, so jewelTex and RewardTex fill in later through the
            // callbacks and may still be empty right after this returns.
            FileLoader.instance.loadAsyncImage(imageUrls[0], FirstJImgLoaded);
            FileLoader.instance.loadAsyncImage(imageUrls[1], SecJImgLoaded);
            FileLoader.instance.loadAsyncImage(imageUrls[2], ThirdJImgLoaded);
            FileLoader.instance.loadAsyncImage(imageUrls[3], FouthJImgLoaded);
            FileLoader.instance.loadAsyncImage(imageUrls[4], FifthJImgLoaded);
            FileLoader.instance.loadAsyncImage(imageUrls[5], SixthJImgLoaded);
            
            FileLoader.instance.loadAsyncImage(mData.rewardImageUrl, RewardImgLoaded);
			

            // Set last. From here on, jewel reads and writes use this activity's keys.
            ActivityID = mData.id;
            Debug.Log("----------------");
        }
        else if (String.Concat(json["status"]) == "0")
        {
            Debug.Log("-----------------status=0----------------");
            isOpenActivity = false;
            ActivityID = "0000";
        }
        
    }

    /// <summary>
    /// Loads the local reward table into jRewardItemsFromLocal by reference, with
    /// OnCfgUpgradeResultR as the update callback.
    /// </summary>
    private void LoadCfgR() {
        FileUtil.loadConfig<List<JewelReward>>(CFG_NAME_REWARD, ref jRewardItemsFromLocal, OnCfgUpgradeResultR, false);
    }
    private void OnCfgUpgradeResultR(string cfgName) {
        if (cfgName == CFG_NAME) {
            LoadCfgR();
        }
    }

    /// <summary>
    /// Loader callbacks. Each one stores its texture in a fixed slot, and slot n of jewelTex
    /// matches type value n.
    /// </summary>
    public void onImgLoaded(Texture tex)
    {
        mData.gameIconTexture = tex;
    }
    public void FirstJImgLoaded(Texture tex)
    {
        jewelTex[0] = tex;
    }
    public void SecJImgLoaded(Texture tex)
    {
        jewelTex[1] = tex;
    }
    public void ThirdJImgLoaded(Texture tex)
    {
        jewelTex[2] = tex;
    }
    public void FouthJImgLoaded(Texture tex)
    {
        jewelTex[3] = tex;
    }
    public void FifthJImgLoaded(Texture tex)
    {
        jewelTex[4] = tex;
    }
    public void SixthJImgLoaded(Texture tex)
    {
        jewelTex[5] = tex;
    }
    /// <summary>
    /// Also pushes the texture to mainUIJewelButtonTex, which must be assigned before this callback
    /// fires.
    /// </summary>
    public void JewelButtonImgLoaded(Texture tex)
    {
        JewelButtonTex = tex;
        mainUIJewelButtonTex.mainTexture = tex;
    }
    public void RewardImgLoaded(Texture tex)
    {
        RewardTex = tex;
        rewardShowTex = tex;
    }

    /// <summary>
    /// 加载OTA宝石配置文件
    /// </summary>
    private void LoadCfg()
    {
		// 加载替代的配置文件
		List<JewelItemFromList> ListCfg = new List<JewelItemFromList>();
		// The list is passed by ref, so loadConfig may fill or replace it. OnCfgUpgradeResult runs
		// LoadCfg again when an updated CFG_NAME arrives.
		FileUtil.loadConfig<List<JewelItemFromList>>(CFG_NAME, ref ListCfg, OnCfgUpgradeResult, false);
		// An empty config keeps the previous jewelItems instead of clearing them.
		if(ListCfg.Count > 0)
		{
			int cfgItemLength = ListCfg.Count;
			jewelItems.Clear();
			for (int i = 0; i < cfgItemLength; i++) {
				JewelItem cfgItem = new JewelItem();
				cfgItem.mType = (JewelType)ListCfg[i].id;
				cfgItem.mRate = ListCfg[i].mRate;
				cfgItem.mLimit = ListCfg[i].mLimit;
				cfgItem.mTodayCount = GetTodaySelectCount(cfgItem.mType );
				jewelItems.Add(cfgItem);
			}
		}

		// Reallocated on every load even when the table is unchanged, which drops this session's
		// tally.
		getJewelCount = new int[jewelItems.Count ];
	}

    private void OnCfgUpgradeResult(string cfgName) {
        if (cfgName == CFG_NAME) {
            LoadCfg();
        }
    }

    /// <summary>
    /// 根据类型来查找宝石类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private JewelItem GetItemWithType(JewelType type)
    {
        // Returns the first row with that type, or null when no row matches.
        for (int i = 0; i < jewelItems.Count; i++)
        {
            if (jewelItems[i].mType == type) return jewelItems[i];
        }
        return null;
    }

    /// <summary>
    /// 设置宝石
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void SetJewelValue(JewelType type,int value,string order="0000")
    {
        // The pearl key ignores order, so all activities share one pearl balance. Any order passed
        // for pearls has no effect.
        if (type == JewelType.PEARL)
        {
            PlayerPrefs.SetString("Jewel" + ((int)type), MD5Code.Encode(value.ToString()));
        }
        else
        {
            // Example: type value 2 with order "0000" gives key "Jewel20000".
            string key = "Jewel" + ((int)type)+order;
            PlayerPrefs.SetString(key, MD5Code.Encode(value.ToString()));
        }
    }
    public int GetJewelValue(JewelType type,string order="0000")
    {
        if (JewelType.PEARL == type)
        {
            return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Jewel" + ((int)type), MD5Code.Encode("0")))); ;
        }
        else
        {

            string key = "Jewel" + ((int)type) + order;
            // Defaults when no key exists yet. A fresh activity reports 1 red and 3 of each other
            // coloured type, while pearls start at 0.
            switch (type)
            {
                case JewelType.REDJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key,MD5Code.Encode("1")))); ;
                case JewelType.YELLOWJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3")))); ;
                case JewelType.BLUEJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3")))); ;
                case JewelType.GREENJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3")))); ;
                case JewelType.CYANJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3")))); ;
                case JewelType.PURPLEJEWEL:
                    return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key, MD5Code.Encode("3")))); ;
            }
            // Types outside the switch, such as NONE, default to 1.
            return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(key,MD5Code.Encode("1"))));
        }
    }
    /// <summary>
    /// 添加宝石数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void AddJewel(JewelType type,int value)
    {
        // Read-modify-write under the current ActivityID. No daily cap or limit check applies
        // here.
        int v= GetJewelValue(type,ActivityID);
        v = v + value;
        SetJewelValue(type,v,ActivityID);
    }
    /// <summary>
    /// 添加珍珠
    /// </summary>
    /// <param name="value"></param>
    public void AddPearl(int value)
    {
        // The pearl key ignores the order argument, so passing ActivityID changes nothing here.
        int v = GetJewelValue(JewelType.PEARL,ActivityID);
        v = v + value;
        SetJewelValue(JewelType.PEARL,v,ActivityID);
    }

	/// <summary>
	/// 出获得一个宝石，章节游戏内获得宝石
	/// </summary>
	/// <param name="type"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public bool AddJewelInGame(JewelType type,int value=1)
    {
		// The animation plays before any check, even for NONE or a refused add.
		jewelImpl.PlayJewelAni (type);
        if (type == JewelType.NONE) return false;
        JewelItem item= GetItemWithType(type);
        int todayCount = GetTodaySelectCount(type);
        // A limit of 0 means no cap. Otherwise there must be room for the whole value; with limit
        // 3, today 2 and value 1, 3-2 >= 1 passes, but value 2 fails and nothing is added.
        if (item.mLimit == 0 || item.mLimit - todayCount >= value)
        {
            isShowJewelResultUI = true;
            // Three counters move together: the stored total for this activity, the daily count
            // shared across activities, and the session tally.
            int v = GetJewelValue(type,ActivityID) + value;
            SetJewelValue(type, v,ActivityID);
            v = GetTodaySelectCount(type)+ value;
            SetTodaySelectCount(type, v);
            // Requires the type value to be below getJewelCount.Length, which is jewelItems.Count.
            getJewelCount[(int)type] +=value ;
            return true;
        }
        else
            return false;
    }

    public void resetGetJewelCount() {
        getJewelCount = new int[jewelItems.Count ];
    }
    public void IsGetAllTypeJewel() {
    }

    /// <summary>
    /// 设置宝石每日已选取数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void SetTodaySelectCount(JewelType type, int value)
    {
        // One key per type, with no activity suffix.
        PlayerPrefs.SetString("TodayCount" + ((int)type), MD5Code.Encode(value.ToString()));
    }
    /// <summary>
    /// 获得宝石每日已选取数量
    /// </summary>
    /// <param name="type"></param>
    public int GetTodaySelectCount(JewelType type)
    {
        
        // A missing key reads as 0.
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("TodayCount" + ((int)type), MD5Code.Encode("0"))));
    }


    /// <summary>
    /// 检查日期是否过期
    /// 目前是每天重置
    /// </summary>
    /// <returns></returns>
    private bool CheckIsResetDate()
    {
        // When no date is stored, the default is today, so the first check reports no reset. Any
        // difference in the day value, forward or back, counts as a new day.
        int lastofYear = int.Parse(PlayerPrefs.GetString("EveryDayOfYear", instance.jewelImpl.GetTodayDate().ToString()));
        Debug.Log("GetTodayDate----------------------------------------------------------:" + instance.jewelImpl.GetTodayDate());
        Debug.Log("today-----------------------------------------------------------------:" + lastofYear);
        if (lastofYear == instance.jewelImpl.GetTodayDate())
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// 重置每日宝石缓存
    /// </summary>
    public void ResetTodaySelectCount()
    {
        // The first open ever seeds the date and zeros all seven daily counts. Later opens zero
        // them only when the stored day differs from today.
        if (isFirstOpen)
        {
			Debug.Log("ResetTodaySelectCount   is first");
            // Only Awake reads this flag, so isFirstOpen stays true for the rest of this session.
            PlayerPrefs.SetInt("isFirstOpenEveryday", 1);
            PlayerPrefs.SetString("EveryDayOfYear", instance.jewelImpl.GetTodayDate().ToString());
			SetTodaySelectCount(JewelType.GREENJEWEL, 0);
			SetTodaySelectCount(JewelType.PURPLEJEWEL, 0);
			SetTodaySelectCount(JewelType.BLUEJEWEL, 0);
			SetTodaySelectCount(JewelType.REDJEWEL, 0);
			SetTodaySelectCount(JewelType.YELLOWJEWEL, 0);
			SetTodaySelectCount(JewelType.CYANJEWEL, 0);
			SetTodaySelectCount(JewelType.PEARL, 0);
        }
        else {
            if (CheckIsResetDate())
            {
                Debug.Log("ResetTodaySelectCount   ---");
                PlayerPrefs.SetString("EveryDayOfYear", instance.jewelImpl.GetTodayDate().ToString());
                SetTodaySelectCount(JewelType.GREENJEWEL, 0);
                SetTodaySelectCount(JewelType.PURPLEJEWEL, 0);
                SetTodaySelectCount(JewelType.BLUEJEWEL, 0);
                SetTodaySelectCount(JewelType.REDJEWEL, 0);
                SetTodaySelectCount(JewelType.YELLOWJEWEL, 0);
                SetTodaySelectCount(JewelType.CYANJEWEL, 0);
                SetTodaySelectCount(JewelType.PEARL, 0);
            }
        }
    }
    /// <summary>
    /// 检查宝石是否可用
    /// </summary>
    /// <returns></returns>
    private bool CheckJewelAvailable()
    {
        // True as soon as one row is uncapped or below its cap. An empty table returns false.
        for (int i = 0; i < jewelItems.Count; i++)
        {
            if (jewelItems[i].mLimit == 0)
            {
                //不限制拿取数量
                return true;
            }
            else
            {
                if (jewelItems[i].mLimit > GetTodaySelectCount(jewelItems[i].mType))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 概率系数最大数值
    /// 随机取到一个宝石，
    /// </summary>
    /// <returns></returns>
    public JewelType GetRandomItem()
    {
        // Without this guard, a table where every row is at its cap would keep the loop below
        // redrawing forever.
        if (!CheckJewelAvailable())
        {
            return JewelType.NONE;
        }
        JewelType r = JewelType.BLUEJEWEL;
        bool reSlect = false;
        while (!reSlect)
        {
            int count = jewelItems.Count;
            JewelItem item;
			// Roulette draw over cumulative rates. The float overload of Random.Range can return
			// 100 itself.
			float d = UnityEngine.Random.Range(0f, 100f);
            float isSelected = 0;
            int todayCount = 0;
            for (int i = 0; i < count; i++)
            {
                item = jewelItems[i];
                isSelected += item.mRate;
                // Example: rates 30, 30, 40 with d = 45 give running sums 30, 60, so the second
                // row is picked.
                if (d <= isSelected)
                {
                    int limit = item.mLimit;
                    todayCount = GetTodaySelectCount(item.mType);
                    if (limit == 0 || limit > todayCount)
                    {
                        reSlect = true;
                        r = item.mType;
                    }
                    else
                    {
                        // A capped pick forces a fresh draw. The same happens when the rates add
                        // up to less than d, because no row matches and reSlect stays false.
                        reSlect = false;
                    }
                    break;
                }
            }
        }
        return r;
    }



    /// <summary>
    /// 需求所有宝石换算到珍珠数量
    /// </summary>
    /// <returns></returns>
    public int GetDamandPearlCount()
    {
        // Counts only the jewels still missing against demands, then converts them at
        // exchangeRate. Demands of 1 each, with red at 0 and the rest at 1 or more, give a
        // shortfall of 1 and 10 pearls.
        int count = 0;
        for (int i = 0; i < typeCount; i++)
        {
            int jewelCount = GetJewelValue((JewelType)i,ActivityID);
            if (jewelCount < demands[i])
            {
                count += demands[i] - jewelCount;
            }
        }
        return count * exchangeRate;
    }
    /// <summary>
    /// 是否值得买或者拿宝箱
    /// </summary>
    /// <returns></returns>
    public bool IsAvailableBox()
    {
        int needPearl = GetDamandPearlCount();
        // The "0000" order does not matter here, because the pearl key has no activity suffix.
        int ownedPearl = GetJewelValue(JewelType.PEARL,"0000");
        if (ownedPearl >= needPearl)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 根据拥有的宝石去领取宝箱
    /// </summary>
    /// <returns></returns>
    public bool IsAvailebleBoxWithJewel()
    {
        // True only when every coloured type meets its demand under the current ActivityID.
        for (int i = 0; i < typeCount; i++)
        {
            int jewelCount = GetJewelValue((JewelType)i,ActivityID);
            if (jewelCount < demands[i])
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 领取宝箱提交扣除G
    /// </summary>
    public void DeductJewelAndPearl(int pearlCount=0)
    {
        //扣除宝石
        for (int i = 0; i < typeCount; i++)
        { 
            // Each type loses its demand, clamped at 0, so a short type ends at 0 rather than
            // going negative.
            int jewelCount = GetJewelValue((JewelType)i,ActivityID);
            jewelCount -= demands[i];
            if (jewelCount < 0) jewelCount = 0;
            SetJewelValue((JewelType)i, jewelCount,ActivityID);
        }
        // Pearls are clamped the same way. The cost log is sent only when some pearls were asked
        // for.
        int val=GetJewelValue(JewelType.PEARL,"0000") - pearlCount;
        if (val < 0) val = 0;
        SetJewelValue(JewelType.PEARL, val,"0000");
        if (pearlCount != 0)
        {
            jewelImpl.SendCostLog(700, pearlCount, 5, 0, 700);
        }
    }
    
    /// <summary>
    /// 获得一个随机奖励物品包名
    /// </summary>
    /// <returns></returns>
    public string GetRandomJewelRewardItem()
    {
        // Uses the server pool while an activity is open and the local pool otherwise.
        List<JewelReward> ls;
        if (isOpenActivity)
            ls = jRewardItems;
        else
            ls = jRewardItemsFromLocal;



        string pkgName = "";
        int count = ls.Count;
        // The int overload yields an integer from 0 to 99.
        float rand = UnityEngine.Random.Range(0, 100);
        float isSelected = 0;
        for (int i = 0; i < count; i++)
        {
            isSelected += ls[i].rate;
            // Example: rates 50, 30, 20 with rand 60 give sums 50, 80, so the second entry is
            // picked. If the rates sum below rand, the result is "".
            if (rand <= isSelected)
            {
                pkgName = ls[i].rewardInfo;
                break;
            }
        }
        return pkgName;
    }

    public string GetJewelSpriteName(int i)
    {
        return jewelSpriteNames[i];
    }

    public void ParseReward()
    {
        // Splits the reward string on ';'. Segment 0 is skipped, segments 1–4 give taskRewardInfo
        // (the text before '|'), and at least five segments are needed or the indexing throws.
        taskRewardInfo = new string[4];
        string[] rewards = mData.rewards.Split(';');
        string[] jewelInfo;
        for (int i = 0; i < 4; i++)
        {
            jewelInfo = rewards[i + 1].Split('|');
            taskRewardInfo[i] = jewelInfo[0];
        }

        // Segments from index 5 on are "info|rate" pairs, for example "2_500|40". Pairs with rate
        // 0 are dropped.
        for (int i = 5; i < rewards.Length; i++)
        {
            JewelReward reward = new JewelReward();
            string[] temp = rewards[i].Split('|');
            reward.rewardInfo = temp[0];
            reward.rate = float.Parse(temp[1]);
            if (reward.rate != 0)
            {
                jRewardItems.Add(reward);
            }
        }
    }

    public void ParseImageUrl()
    {
        imageUrls = mData.FragImageUrl.Split(',');
    }

    public void ParseFragementNames()
    {
        fragmentRealNames = mData.fragmentNames.Split(',');
    }

    /// <summary>
    /// 返回宝石字符串
    /// 活动ID+宝石数量 格式为： id_redJewelCount_yellowJewelCount_blueJewelCount_greenJewelCount_cyanJewelCount_purpleJewelCount
    /// </summary>
    /// <returns>The jewel string data.</returns>
    public string GetJewelStringData()
    {
        // Example output: "0000_1_3_3_3_3_3" for a fresh player with no activity data.
        string JewelData;
        if (mData == null)
        {
            JewelData = "0000_" + GetJewelValue(JewelType.REDJEWEL,"0000") +
                               "_" + GetJewelValue(JewelType.YELLOWJEWEL,"0000") +
                               "_" + GetJewelValue(JewelType.BLUEJEWEL,"0000") +
                               "_" + GetJewelValue(JewelType.GREENJEWEL,"0000") +
                               "_" + GetJewelValue(JewelType.CYANJEWEL,"0000") +
                               "_" + GetJewelValue(JewelType.PURPLEJEWEL,"0000");
            return JewelData;
        }
        else
        {
            JewelData = "";
            JewelData = mData.id + "_" +
                GetJewelValue(JewelType.REDJEWEL,ActivityID) +
                "_" + GetJewelValue(JewelType.YELLOWJEWEL,ActivityID) +
                "_" + GetJewelValue(JewelType.BLUEJEWEL,ActivityID) +
                "_" + GetJewelValue(JewelType.GREENJEWEL,ActivityID) +
                "_" + GetJewelValue(JewelType.CYANJEWEL,ActivityID) +
                "_" + GetJewelValue(JewelType.PURPLEJEWEL,ActivityID);
            return JewelData;
        }
    }

    /// <summary>
    /// 得到宝石图片
    /// </summary>
    /// <returns>The jewel pic.</returns>
    /// <param name="type">Type.</param>
    public Texture GetJewelPic(JewelType type)
    {
        return jewelTex[(int)type];
    }

    /// <summary>
    /// Four per-day task reward strings filled by ParseReward.
    /// </summary>
    public string[] taskRewardInfo;

    /// <summary>
    /// Streak day count. The field is capped at 5, but the stored value is not.
    /// </summary>
    public int loginDay;
    public int dayOfYear;
    public bool isCompleteTodayTask;

    /// <summary>
    /// 是否是同一天里不能继续选择的宝石
    /// </summary>
    /// <param name="pType"></param>
    /// <returns></returns>
    public bool IsAvailableType(JewelType pType)
    {
        // Indexes jewelItems by type value rather than searching it, so this relies on the config
        // rows being ordered by type.
        if (jewelItems[(int)pType].mLimit == 0)
        { return true; }
        else
        {
            int count = GetTodaySelectCount(pType);
            return count < jewelItems[(int)pType].mLimit;
        }
    }


    
    /// <summary>
    /// Clears activity state to the closed defaults and reads the first-open flags, then loads both
    /// configs. jewelImpl is not set yet at this point.
    /// </summary>
    public void Awake()
    {
        instance = this;
        //章节中
        isOpenActivity = false;
        //章节中
        ActivityID = "0000";
		Debug.Log("jewelmanager   Awake");
         isFirstOpen = PlayerPrefs.GetInt("isFirstOpenEveryday", 0) == 0;
        isFirstGetJewel = PlayerPrefs.GetInt("isFirstGetJewel", 0) == 0;
        isFromLackFragmentUI = false;
        LoadCfg();
        LoadCfgR();
    }

    /// <summary>
    /// Reset the daily counts first, then update the login streak.
    /// </summary>
    public void ResetLoginDay() {
        ResetTodaySelectCount();
        int today = instance.jewelImpl.GetTodayDate();
        dayOfYear = PlayerPrefs.GetInt("LastDayOfYear", today);
        // The gap is the absolute difference between the stored last day and today. A gap of 2 or
        // more resets the streak to 0.
        int gap = Mathf.Abs(dayOfYear - today);
        if (gap >= 2)
        {
            PlayerPrefs.SetInt("LoginDayCount", 0);
        }
        loginDay = PlayerPrefs.GetInt("LoginDayCount", 0);
        // The streak grows on a first day, or on the next day if yesterday's task was completed.
        // Example: stored 2, gap 1 and flag 1 give 3, and the flag is cleared for the new day.
        if (loginDay == 0 || (gap == 1 && PlayerPrefs.GetInt("isCompleteTodayTask", 0) == 1))
        {
            loginDay++;
            PlayerPrefs.SetInt("LoginDayCount", loginDay);
            PlayerPrefs.SetInt("isCompleteTodayTask", 0);
        }
        if (loginDay > 5)
        {
            loginDay = 5;
        }
        isCompleteTodayTask = PlayerPrefs.GetInt("isCompleteTodayTask", 0) == 1;
    }

    /// <summary>
    /// Daily challenges completed in a row: the streak day count from ResetLoginDay, less today's
    /// day while today's reward is not yet taken. Example: streak 3, today not taken gives 2.
    /// </summary>
    public int EveryDayTaskCompleteCount()
    {
        int count = PlayerPrefs.GetInt("LoginDayCount", 0);
        if (PlayerPrefs.GetInt("isCompleteTodayTask", 0) != 1)
        {
            count--;
        }
        // The clamp turns the -1 from a zero streak with today untaken into 0.
        return Mathf.Max(count, 0);
    }

    public bool IsCompleteTask()
    {
        // True only when each of the six coloured type values has a daily count of exactly 1.
        for (int i = 0; i < 6; i++)
        {
            int todayCount = GetTodaySelectCount((JewelType)i);
            if (todayCount != 1)
                return false;
        }
        return true;
    }
}
