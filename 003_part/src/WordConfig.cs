/*
 * Holds the game's fixed UI text and sprite names, and turns compact award strings into granted
 * rewards, tip text and icon names. An award string is a list of comma-separated entries whose
 * fields are joined by underscores, and the first field is a type code. For type 1 the second
 * field picks a prop and the third is the count; most other types carry their count or id in the
 * second field. giveUserAward, GiveAwardProp, giveAwardAndGetTips, addUserItem and
 * giveDiscountAward change player state through the game's singleton managers while they build
 * their text. getAwardName, GetDiscountAwardStr and the sprite lookups only build text or icon
 * names. GiveAwardProp and getAwardSpriteNameAndCount lay out their codes or fields differently
 * from the rest.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PaymentSDKProj;
using MiniJSON;

/// <summary>
/// Every member is static or const, so no instance is ever needed; the static arrays PET_NAMES and
/// ROLE_NAMES are writable and shared by every caller.
/// </summary>
public class WordConfig
{
    /// <summary>
    /// <see cref="UI_SPRITE_NAME_PEACH"/>
    /// <see cref="UI_SPRITE_NAME_DIAMOND"/>
    /// <see cref="UI_SPRITE_NAME_MELON"/>
    /// <see cref="UI_SPRITE_NAME_HONEY"/>
    /// <see cref="UI_SPRITE_NAME_APPLE"/>
    /// <see cref="UI_SPRITE_NAME_CUP"/>
    /// <see cref="UI_SPRITE_NAME_BOX"/>
    /// <see cref="UI_SPRITE_NAME_ButtonBlue"/>
    /// <see cref="UI_SPRITE_NAME_ButtonGreen"/>
    /// <see cref="UI_SPRITE_NAME_WIN"/>
    /// <see cref="UI_SPRITE_NAME_LOSE"/>
    /// <see cref="UI_SPRITE_NAME_NORMALIMAGEBACK"/>
    /// <see cref="UI_SPRITE_NAME_GREYIMAGEBACK"/>
    /// <see cref="UI_SPRITE_NAME_COIN"/>
    /// </summary>
    public const string UI_SPRITE_NAME_PEACH = "201406191638";
    /// <summary>
    /// Each value must match a sprite name exactly, because SetPropPic assigns these constants
    /// straight to UISprite.spriteName and the lookup methods below return them unchanged.
    /// </summary>
    public const string UI_SPRITE_NAME_DIAMOND = "201406191621";
    public const string UI_SPRITE_NAME_COIN = "201406191623";
    public const string UI_SPRITE_NAME_MELON = "201406191639";
    public const string UI_SPRITE_NAME_HONEY = "fengmiguan";
    public const string UI_SPRITE_NAME_APPLE = "pingguo";
    public const string UI_SPRITE_NAME_CUP = "201406232100";
    public const string UI_SPRITE_NAME_BOX = "201406232128";
    public const string UI_SPRITE_NAME_ButtonBlue = "afterlananniu";
    public const string UI_SPRITE_NAME_ButtonGreen = "201406191733";
    public const string UI_SPRITE_NAME_WIN = "PKVictory";
    public const string UI_SPRITE_NAME_LOSE = "PKfailure";
    public const string UI_SPRITE_NAME_NORMALIMAGEBACK = "2014428a3";
    public const string UI_SPRITE_NAME_GREYIMAGEBACK = "2014428a2";
    /// <summary>
    /// These strings are used verbatim. VS_YOU, VS_SINGLEPKWIN and VS_SINGLEPKLOSE read as sentence
    /// fragments that are concatenated with other text rather than shown alone.
    /// </summary>
    public const string VS_MATCHENEMY = "正在匹配对手";
    public const string VS_MATCH = "正在匹配";
    public const string VS_REVENGE = "挑战";
    public const string VS_WINGET = "获胜可得";
    public const string VS_ALMOSTSTART = "即将开始游戏...";
    public const string VS_GETPRIZE = "获得奖励";
    public const string VS_YOUWIN = "你赢了";
    public const string VS_YOU = "您在";
    public const string VS_SINGLEPKWIN = "“个人”PK赛模式中获胜，赢得";
    public const string VS_TRYAGAINYOUWILLWIN = "再来一次，胜利就属于你";
    public const string VS_TRYAGAIN = "再接再励！";
    public const string VS_SINGLEPKLOSE = "“个人”PK赛模式中失败";
    public const string VS_STILLRUN = "仍在奔跑中...";
    public const string VS_GAMERUNNING = "游戏中";
    public const string VS_YOUCANSTARTANOTHERPK = "您可以在等待结算时开始新一场游戏";
    public const string VS_WAITSETTLEMENT = "等待结算中";

    //BUY TIP
	public const string RESURRECT_BUY_PRICE ="花费{x}钻石复活，";
	/// <summary>
	/// RESURRECT_BUY_PRICE above carries a {x} placeholder, and these two tips end in a comma, so
	/// they read as leading parts of a longer message; nothing in this class fills {x} or appends
	/// the rest.
	/// </summary>
	public const string BUY_PRICE_TIP ="若钻石不足，";
	public const string BUY_PRICE_TIP_COIN ="若金币不足，";
	
	
	//开局道具
	public const string UI_SPRITE_NAME_GAMERUN_MAGNET = "201406191634";
	/// <summary>
	/// These four start-of-run prop icons are the ones chosen for prop ids 1 to 4 (helmet, magnet,
	/// fly, double coin) by SetPropPic, getAwardSpriteNameAndCount and GetItemSpriteName.
	/// </summary>
	public const string UI_SPRITE_NAME_GAMERUN_SAFEHELEM = "201406191640";
	public const string UI_SPRITE_NAME_GAMERUN_FLY = "201406191633";
	public const string UI_SPRITE_NAME_GAMERUN_DOUBLECOIN = "201406231953";
	
	
	//UI_SPRITE_NAME
	public const string UI_SPRITE_NAME_ROLEUI_NODE_UNLOCK = "201406212010";
	public const string UI_SPRITE_NAME_ROLEUI_NODE_LOCK = "201406212011";
	public const string UI_SPRITE_NAME_ROLEUI_NODE_SELECTED= "201406212012";

    //本服争霸赛相关
    public static string[] PET_NAMES = { "飞天小哈", "", "", "", "", "" };
    public const string FIFAUI_JOIN_COMPETITION_TIPS = "还未参加争霸赛！";
    public const string MAINUI_UNLOCK_ROLE_JOIN_TIP = "参加争霸赛\n即可免费获得";
    public const string MAINUI_UNLOCK_ROLE_REWARD_TIP = "参加争霸赛\n排名2000以内即可免费获得";
    public const string MAINUI_INVALIDNAME_TIP = "无效用户名，请重新输入！";
    public const string JOIN_CP_CONDITION_NOT_OPEN_TIP = "大赛尚未开放，\n请耐心等待！";
    /// <summary>
    /// The {x} and {y} placeholders are left unfilled here, as are the placeholders in
    /// FIFA_ROLE_UNLOACK_SUCCESS_TIP and HELMET_LIMIT; the caller has to substitute them before
    /// display.
    /// </summary>
    public const string JOIN_CP_CONDITION_ROLE_NOT_ENOUGH_TIP = "拥有{x}个角色才能参加！是否立即解锁{y}？";
    public const string JOIN_CP_CONDITION_PET_NOT_ENOUGH_TIP = "拥有{x}个宠物才能参加！";
    public const string FIFA_ROLE_UNLOACK_SUCCESS_TIP = "恭喜获得{x} \n角色有效期：世界杯期间";
    public const string FIFA_ROLE_UNLOACK_TIP_CM = "拥有两个角色即可免费获得";
    public const string FIFA_ROLE_UNLOACK_REWARD_TIP_CM = "单局完成3000米即可免得获得";

    //无网络提示
    public const string NO_INTERNET_TIP = "请保持网络通畅！";
    public const string DONE_GUI_TIP = "请先完成一局无尽模式！";

    /// <summary>
    /// POUNDEGG_NOT_ALLOWED and POUNDEGG_PRICE_LABEL3 hold identical text but are separate
    /// constants, so editing one leaves the other unchanged.
    /// </summary>
    public const string POUNDEGG_NOT_ALLOWED = "请明天再来试试";
    public const string POUNDEGG_PRICE_LABEL1 = "       本次免费";
    /// <summary>
    /// The [ffff00] and [-] tags wrap the amount in a color for the label that shows it. The 2000
    /// is literal text and is not read from any value in this class.
    /// </summary>
    public const string POUNDEGG_PRICE_LABEL2 = "需消耗[ffff00]2000[-]金币";
    public const string POUNDEGG_PRICE_LABEL3 = "请明天再来试试";
    public const string COIN_NOT_ENGOUT = "金币不足！";

    //360排行榜相关
    public const string HELMET_LIMIT = "此道具每局限制使用{x}次";
    /// <summary>
    /// Each of these writes the limit of 10 into the text itself, whereas HELMET_LIMIT leaves it as
    /// a {x} placeholder.
    /// </summary>
    public const string RANK360_HELMET_LIMIT = "安全帽每局限制使用10次";
    public const string RANK360_MAGNET_LIMIT = "吸铁石每局限制使用10次";
    public const string RANK360_STARTFLY_LIMIT = "开场飞行每局限制使用10次";
    public const string RANK360_DOUBLCECOIN_LIMIT = "双倍金币每局限制使用10次";
    public const string RANK360_TIP = "天梯赛";
    public const string COMPETITION_OVER_TIP = "活动已结束！";

    //paymentTipInfo
	public const string PAYMENT_FAILED_TIP = "Payment Failed。。。";
	public const string CDKEY_FAILED_TIP = "无效的操作！";
	public const string PETFOODUI_ZN_HONEY = "蜂蜜礼包";
	public const string PETFOODUI_ZN_APPLE = "苹果礼包";
	public const string Get_VIP = "请您获得Vip";
	public const string IS_VIP = "您已是黄金Vip";
	public const string IS_ALLROLES_UNLOCK = "您已拥有所有角色";
	public const string EVERYDAY_TASK = "每日任务尚未开启";
	/// <summary>
	/// These item names match the wording of the award tips below. The tip methods write their
	/// names inline instead of using these constants, so changing a constant does not change those
	/// tips.
	/// </summary>
	public const string GAME_ITEM_NAME_ZN_MAGNET = "吸铁石";
	public const string GAME_ITEM_NAME_ZN_SAFEHELEM = "安全帽";
	public const string GAME_ITEM_NAME_ZN_FLY = "开场飞行";
	public const string GAME_ITEM_NAME_ZN_HONEY = "蜂蜜";
	public const string GAME_ITEM_NAME_ZN_APPLE = "苹果";
	public const string GAME_ITEM_NAME_ZN_COIN = "金币";
	public const string GAME_ITEM_NAME_ZN_DIAMOND = "钻石";
	public const string GAME_ITEM_NAME_ZN_BOX = "宝箱";
	public const string REVENGE_DATA_FALSE = "数据有误";
    // 角色花费类型显示的图标
    public static string getRoleCostSpriteName(BuyCostType type)
    {
        // Any cost type without its own case falls back to the diamond icon, so a new BuyCostType
        // value shows diamonds until a case is added for it.
        switch (type)
        {
            case BuyCostType.COIN:
                return UI_SPRITE_NAME_COIN;
            case BuyCostType.DIAMOND:
                return UI_SPRITE_NAME_DIAMOND;
            case BuyCostType.MELON:
                return UI_SPRITE_NAME_MELON;
            case BuyCostType.PECH:
                return UI_SPRITE_NAME_PEACH;
            case BuyCostType.CASH:
                return "???????????";
            default:
                return UI_SPRITE_NAME_DIAMOND;
        }
    }

	//角色名称
	public static string[] ROLE_NAMES = {
		"熊大", "熊二", "圣诞熊", 
		"美熊王", "功夫熊大", "李小熊",
		"太空熊", "海盗熊","光头强",
		"动感熊大","吉祥熊大","如意熊二"};

    /// <summary>
    /// Grants every reward in a server reply and shows one tip that lists them all. The reply goes
    /// through ProjectUtil.self.uncode, is parsed as a JSON object and must carry status 1. Its
    /// data array holds entries such as "2_100"; each is split on '_' and handed to
    /// giveAwardAndGetTips, and the returned lines are concatenated into a tip shown for 3.3
    /// seconds.
    /// </summary>
    public static void giveUserAward(string data)
    {
	    // An empty string returns at once, with nothing logged or shown.
	    if (data.Length < 1) return;
        Debug.Log("---------------giveUserAward-----------------" + data);
        // MiniJSON yields a Dictionary<string, object> only for a JSON object. An array, a plain
        // value or unparseable text makes the as cast produce null, and the method returns
        // silently.
        var jsonObject = Json.Deserialize(ProjectUtil.self.uncode(data)) as Dictionary<string, object>;
        if (jsonObject == null) return;
        // Appending "" turns the value into text, so a numeric status 1 (parsed as a long) and the
        // string "1" both compare equal to "1". Any other status shows CDKEY_FAILED_TIP and grants
        // nothing.
        if (jsonObject["status"] + "" != "1")
        {
            UIManager.self.showAlertTip(CDKEY_FAILED_TIP, 3.3f);
            return;
        }
        var dataArray = jsonObject["data"] as List<object>;
        var tipStr = "";
        foreach (var itemStr in dataArray)
        {
            var awardStr = itemStr + "";
            // "_"[0] is the underscore character, so an entry "1_2_5" becomes {"1","2","5"} and
            // grants five magnets through giveAwardAndGetTips.
            var itemStrArr = awardStr.Split("_"[0]);
            tipStr += giveAwardAndGetTips(itemStrArr);
        }
        Debug.Log("tipStr-----：" + tipStr);
        // The tip is shown only when a UIManager instance exists, but every reward above has
        // already been granted by this point.
        if (UIManager.self != null)
        {
            UIManager.self.showAlertTip(tipStr, 3.3f);
        }
    }

    /// <summary>
    /// Fills one reward slot. The GameObject's own UISprite gets the icon, and its child "Num"
    /// UILabel gets a line such as "金币x100\n", which is also returned. Only one underscore-joined
    /// entry is read, so no comma splitting happens here.
    /// </summary>
    public static string SetPropPic(string str, GameObject prop)
    {
        string proStr = "";
        string spriteName = "";
        string[] itemStrArr = str.Split('_');
        string temStr = itemStrArr[0] ?? "";
        temStr = temStr.Trim();
        // Types 1, 2 and 3 set the label color to white, while apples (9) and honey (10) keep
        // whatever color the label already had. An unknown type leaves both the sprite name and
        // the text empty.
        switch (temStr)
        {
            //道具
            case "1":
                prop.transform.FindChild("Num").GetComponent<UILabel>().color = Color.white;
                if ((itemStrArr[1] ?? "") == "1")
                {
                    spriteName = UI_SPRITE_NAME_GAMERUN_SAFEHELEM;
                    // Parsing and reprinting the count normalises it, so "1_1_007" shows 安全帽x7. A
                    // non-numeric count throws FormatException before the sprite or the label text
                    // is touched.
                    proStr += "安全帽x" + int.Parse(itemStrArr[2]).ToString() + "\n";
                }
                else if ((itemStrArr[1] ?? "") == "2")
                {
                    spriteName = UI_SPRITE_NAME_GAMERUN_MAGNET;
                    proStr += "吸铁石x" + int.Parse(itemStrArr[2]).ToString() + "\n";
                }
                else if ((itemStrArr[1] ?? "") == "3")
                {
                    spriteName = UI_SPRITE_NAME_GAMERUN_FLY;
                    proStr += "开场飞行x" + int.Parse(itemStrArr[2]).ToString() + "\n";
                }
                else if ((itemStrArr[1] ?? "") == "4")
                {
                    spriteName = UI_SPRITE_NAME_GAMERUN_DOUBLECOIN;
                    proStr += "双倍金币x" + int.Parse(itemStrArr[2]).ToString() + "\n";
                }
                // A prop id outside 1 to 4 leaves spriteName and proStr empty, even though the
                // label has already been turned white.
                break;
            //金币
            case "2":
                prop.transform.FindChild("Num").GetComponent<UILabel>().color = Color.white;
                spriteName = UI_SPRITE_NAME_COIN;
                proStr += "金币x" + int.Parse(itemStrArr[1]).ToString() + "\n";
                break;
            //钻石
            case "3":
                prop.transform.FindChild("Num").GetComponent<UILabel>().color = Color.white;
                spriteName = UI_SPRITE_NAME_DIAMOND;
                proStr += "钻石x" + int.Parse(itemStrArr[1]).ToString() + "\n";
                break;
            //苹果
            case "9":
                spriteName = UI_SPRITE_NAME_APPLE;
                proStr += "苹果x" + int.Parse(itemStrArr[1]).ToString() + "\n";
                break;
            //蜂蜜
            case "10":
                spriteName = UI_SPRITE_NAME_HONEY;
                proStr += "蜂蜜x" + int.Parse(itemStrArr[1]).ToString() + "\n";
                break;
            default:
                break;
        }
        // These two writes run for every type, so an unmatched code clears both the icon and the
        // text of the slot.
        prop.transform.GetComponent<UISprite>().spriteName = spriteName;
        prop.transform.FindChild("Num").GetComponent<UILabel>().text = proStr;
        return proStr;
    }

    /// <summary>
    /// Grants one entry that is already split, multiplying its amount by times, and builds no text.
    /// Its code table differs from the award-string methods: type 1 prop ids 5, 6 and 7 add apples,
    /// honey and melons, type 4 is a pet egg and type 5 a role. giveAwardAndGetTips, by contrast,
    /// uses 4 for roles and 8 for eggs.
    /// </summary>
    public static void GiveAwardProp(string[] itemStrArr,int times)
    {
        string temStr = itemStrArr[0] ?? "";
        temStr = temStr.Trim();
        switch (temStr)
        {
            //道具
            case "1":
                if ((itemStrArr[1] ?? "") == "1")
                {
                    // With times 3, the entry {"1","1","2"} adds 6 helmets; every prop branch
                    // applies the multiplier in the same way.
                    PropManager.self.AddPropNum(PropType.HELMET, int.Parse(itemStrArr[2] ?? "")*times);
                }
                else if ((itemStrArr[1] ?? "") == "2")
                {
                    PropManager.self.AddPropNum(PropType.MAGIC, int.Parse(itemStrArr[2] ?? "")*times);
                }
                else if ((itemStrArr[1] ?? "") == "3")
                {
                    PropManager.self.AddPropNum(PropType.STRATTING_FLY, int.Parse(itemStrArr[2] ?? "")*times);
                }
                else if ((itemStrArr[1] ?? "") == "4")
                {
                    PropManager.self.AddPropNum(PropType.DOUBLE_COIN, int.Parse(itemStrArr[2] ?? "")*times);
                }
                else if ((itemStrArr[1] ?? "") == "5")
                {
                    // Apples and honey go through ItemDropMgr's getter and setter: the current
                    // total is read, increased and written back.
                    ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(itemStrArr[2] ?? "")*times);
                }
                else if ((itemStrArr[1] ?? "") == "6")
                {
                    ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(itemStrArr[2] ?? "")*times);
                }
                else if ((itemStrArr[1] ?? "") == "7")
                {
                    PlayerData.self.AddItem(ItemType.MELON, int.Parse(itemStrArr[2])*times);
                }
                break;
            //金币
            case "2":
                // The balance is logged before and after the grant. With a balance of 500, "2_100"
                // and times 2 log 500 and then 700.
                Debug.Log(PlayerData.Coin);
                PlayerData.self.AddCoin(int.Parse(itemStrArr[1] ?? "") * times);
                Debug.Log(PlayerData.Coin);
                break;
            //钻石
            case "3":
                Debug.Log(PlayerData.Diamond);
                PlayerData.self.AddDiamond(int.Parse(itemStrArr[1] ?? "") * times);
                Debug.Log(PlayerData.Diamond);
                // Diamonds also raise the running total stored under the PlayerPrefs key
                // "totalGot", which starts at 0 when absent, by the same amount. "3_50" with times
                // 2 adds 100 to both the balance and that total.
                int totalContrib = PlayerPrefs.GetInt("totalGot", 0);
                totalContrib += int.Parse(itemStrArr[1] ?? "")*times;
                PlayerPrefs.SetInt("totalGot", totalContrib);
                break;
            //蛋
            case "4":
                // Egg and role entries ignore times, so exactly one egg or role is granted per
                // call.
                int eggId = int.Parse(itemStrArr[1]);

                PetEggManager.GetInstance().onGotPetEgg(eggId);
                break;
            //角色
            case "5":
                int roleId;
                // The id in the entry is reduced by one before onBuyRoleSuccess, so "5_1" unlocks
                // role 0. The award-string methods pass their role id unchanged.
                roleId = int.Parse(itemStrArr[1])-1;

                PlayerData.self.onBuyRoleSuccess(roleId);
                break;
			
			
           
            default:
                break;
        }
    }

    /// <summary>
    /// Grants one entry that is already split and returns its congratulation line ending in "\n".
    /// The text is appended before the grant runs. Unknown types, and prop ids outside 1 to 4,
    /// grant nothing and return "".
    /// </summary>
    public static string giveAwardAndGetTips(string[] itemStrArr)
    {
        string proStr = "";
        string temStr = itemStrArr[0] ?? "";
        switch (temStr.Trim())
        {
            //道具
            case "1":
                if ((itemStrArr[1] ?? "") == "1")
                {
                    // The tip echoes the raw count text while the grant parses it, so "1_1_05"
                    // reads x05 but adds 5 helmets.
                    proStr += "恭喜你获得安全帽x" + itemStrArr[2] + "\n";
                    PropManager.self.AddPropNum(PropType.HELMET, int.Parse(itemStrArr[2] ?? ""));
                }
                else if ((itemStrArr[1] ?? "") == "2")
                {
                    proStr += "恭喜你获得吸铁石x" + itemStrArr[2] + "\n";
                    PropManager.self.AddPropNum(PropType.MAGIC, int.Parse(itemStrArr[2] ?? ""));
                }
                else if ((itemStrArr[1] ?? "") == "3")
                {
                    proStr += "恭喜你获得开场飞行x" + itemStrArr[2] + "\n";
                    PropManager.self.AddPropNum(PropType.STRATTING_FLY, int.Parse(itemStrArr[2] ?? ""));
                }
                else if ((itemStrArr[1] ?? "") == "4")
                {
                    proStr += "恭喜你获得双倍金币x" + itemStrArr[2] + "\n";
                    PropManager.self.AddPropNum(PropType.DOUBLE_COIN, int.Parse(itemStrArr[2] ?? ""));
                }

                break;
            //金币
            case "2":
                proStr += "恭喜你获得金币x" + itemStrArr[1] + "\n";
                // Coins and diamonds here are granted once, with no multiplier and no update of
                // the "totalGot" total that GiveAwardProp keeps.
                PlayerData.self.AddCoin(int.Parse(itemStrArr[1] ?? ""));
                break;
            //钻石
            case "3":
                proStr += "恭喜你获得钻石x" + itemStrArr[1] + "\n";
                PlayerData.self.AddDiamond(int.Parse(itemStrArr[1] ?? ""));
                break;
            //角色
            case "4":
                // The id indexes ROLE_NAMES directly, so it must lie in 0 to 11 for the 12 names.
                // It is passed unchanged to onBuyRoleSuccess, whereas GiveAwardProp subtracts one.
                proStr += "恭喜你解锁新的角色 " + ROLE_NAMES[int.Parse(itemStrArr[1])] + "\n";
                PlayerData.self.onBuyRoleSuccess(int.Parse(itemStrArr[1] ?? ""));
                break;
            //免费完整版
            case "5":
                // No count field is read for the full version, the level-up or VIP, so each entry
                // of these types grants exactly one.
                proStr += "恭喜获取免费完整版游戏 所有功能免费开放\n";
                PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                break;
            //当前角色升一级
            case "6":
                proStr += "恭喜获得当前角色升一级\n";
                // This raises the role currently selected in RoleManager, not a role named in the
                // entry.
                RoleManager.self.UpCurLife(RoleManager.self.roleId);
                break;
            //宠物
            case "7":
                // Pet ids are 1-based: "7_1" both names and unlocks petInfos[0].
                proStr += "恭喜你解锁了" + FairyManager.self.petInfos[int.Parse(itemStrArr[1]) - 1].petName + "\n";
                FairyManager.self.unLockPet(int.Parse(itemStrArr[1]) - 1);
                break;
            //蛋
            case "8":
                // GetPetEgg is looked up with the id string while onGotPetEgg takes the parsed
                // int, so the same field has to identify the egg for both calls.
                proStr += "恭喜你获得了" + PetEggManager.GetInstance().GetPetEgg(itemStrArr[1] ?? "").name + "\n";
                PetEggManager.GetInstance().onGotPetEgg(int.Parse(itemStrArr[1] ?? ""));
                break;
            //苹果
            case "9":
                proStr += "恭喜你获得了苹果x" + itemStrArr[1] + "\n";
                ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(itemStrArr[1] ?? ""));
                break;
            //蜂蜜
            case "10":
                proStr += "恭喜你获得了蜂蜜x" + itemStrArr[1] + "\n";
                ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(itemStrArr[1] ?? ""));
                break;
            //vip
            case "11":
                proStr += "恭喜你获得黄金VIP特权\n";
                // The VIP grant always passes true. Nothing here checks whether the player already
                // has VIP, so a repeated entry calls it again.
                PaymentManagerDemo.instance.purChaseVipSuccess(true);
                break;
            //红包
            case "14":
                proStr += "恭喜你获得红包x" + itemStrArr[1] + "\n";
                PlayerData.self.AddRedEnvelope(int.Parse(itemStrArr[1]));
                break;
            //西瓜
            case "19":
                proStr += "恭喜你获得西瓜x" + itemStrArr[1] + "\n";
                PlayerData.self.AddItem(ItemType.MELON, int.Parse(itemStrArr[1]));
               	break;
			
            // Codes 12, 13 and 20 fall through to here and grant nothing; among these methods only
            // addUserItem handles pearls, infinite relay and peaches.
            default:


                break;
        }
        return proStr;
    }

    /// <summary>
    /// Grants every comma-separated entry in awardStr and returns the joined congratulation lines.
    /// It handles the widest code set in this class, adding pearls (12), infinite relay (13) and
    /// peaches (20) to the giveAwardAndGetTips table. An empty awardStr yields one empty entry that
    /// matches no case, so nothing is granted and "" is returned.
    /// </summary>
    public static string addUserItem(string awardStr)
    {
        // "1_2_5,2_100" splits into two entries that grant five magnets and 100 coins and produce
        // "恭喜你获得吸铁石x5\n恭喜你获得金币x100".
        var itemArr = awardStr.Split(",".ToCharArray());
        string proStr = "";
        for (int i = 0; i < itemArr.Length; i++)
        {
            var itemStr = itemArr[i] ?? "";
            var itemStrArr = itemStr.Split("_".ToCharArray());
            string temStr = itemStrArr[0] ?? "";
            // Trim applies only to the type code, so " 2_100" still counts as coins. The prop-id
            // comparisons in case 1 are exact, so "1_ 2_5" grants nothing.
            switch (temStr.Trim())
            {
                //道具
                case "1":
                    if ((itemStrArr[1] ?? "") == "1")
                    {
                        proStr += "恭喜你获得安全帽x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.HELMET, int.Parse(itemStrArr[2] ?? ""));
                    }
                    else if ((itemStrArr[1] ?? "") == "2")
                    {
                        proStr += "恭喜你获得吸铁石x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.MAGIC, int.Parse(itemStrArr[2] ?? ""));
                    }
                    else if ((itemStrArr[1] ?? "") == "3")
                    {
                        proStr += "恭喜你获得开场飞行x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.STRATTING_FLY, int.Parse(itemStrArr[2] ?? ""));
                    }
                        else if ((itemStrArr[1] ?? "") == "4")
                        {
                            proStr += "恭喜你获得双倍金币x" + itemStrArr[2] + "\n";
                            PropManager.self.AddPropNum(PropType.DOUBLE_COIN, int.Parse(itemStrArr[2] ?? ""));
                        }

                    break;
                //金币
                case "2":
                    proStr += "恭喜你获得金币x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddCoin(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //钻石
                case "3":
                    proStr += "恭喜你获得钻石x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddDiamond(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //角色
                case "4":
                    proStr += "恭喜你解锁新的角色 " + ROLE_NAMES[int.Parse(itemStrArr[1])] + "\n";
                    PlayerData.self.onBuyRoleSuccess(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //免费完整版
                case "5":
                    proStr += "恭喜获取免费完整版游戏 所有功能免费开放\n";
                    PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                    break;
                //当前角色升一级
                case "6":
                    proStr += "恭喜获得当前角色升一级\n";
                    RoleManager.self.UpCurLife(RoleManager.self.roleId);
                    break;
                //宠物
                case "7":
                    proStr += "恭喜你解锁了" + FairyManager.self.petInfos[int.Parse(itemStrArr[1]) - 1].petName + "\n";
                    FairyManager.self.unLockPet(int.Parse(itemStrArr[1]) - 1);
                    break;
                //蛋
                case "8":
                    proStr += "恭喜你获得了" + PetEggManager.GetInstance().GetPetEgg(itemStrArr[1] ?? "").name + "\n";
                    PetEggManager.GetInstance().onGotPetEgg(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //苹果
                case "9":
                    proStr += "恭喜你获得了苹果x" + itemStrArr[1] + "\n";
                    ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(itemStrArr[1] ?? ""));
                    break;
                //蜂蜜
                case "10":
                    proStr += "恭喜你获得了蜂蜜x" + itemStrArr[1] + "\n";
                    ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(itemStrArr[1] ?? ""));
                    break;
                //vip
                case "11":
                    proStr += "恭喜你获得黄金VIP特权\n";
                    PaymentManagerDemo.instance.purChaseVipSuccess(true);
                    break;
                    //珍珠
                case "12":
                        proStr += "恭喜你获得了珍珠" + itemStrArr[1] + "\n";
                        JewelManager.instance.AddPearl(int.Parse(itemStrArr[1] ?? ""));
                        break;
                //无限死亡接力
                case "13":
                    proStr += "恭喜你获得无限死亡接力\n";
                    // The infinite relay grant takes no count, so each such entry calls
                    // BuySuccessInfiniteCount once.
                    DeathRelayManager.instance.BuySuccessInfiniteCount();
                    break;
                    //红包
                case "14":
                        proStr += "恭喜你获得红包x" + itemStrArr[1] + "\n";
                        PlayerData.self.AddRedEnvelope(int.Parse(itemStrArr[1]));
                        break;
                //西瓜
                case "19":
                    proStr += "恭喜你获得西瓜x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddItem(ItemType.MELON, int.Parse(itemStrArr[1]));
                    break;
                //桃子
                case "20":
                    proStr += "恭喜你获得桃子x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddItem(ItemType.PEACH, int.Parse(itemStrArr[1]));
                    break;
				
                default:
				
				
                    break;
            }
        }
        // Every line ends in "\n", so dropping the last character removes only the final newline.
        // An empty result stays "".
        if (proStr.Length > 1) proStr = proStr.Substring(0, proStr.Length - 1);
        return proStr;
    }

    /// <summary>
    /// Describes an award string for display without granting anything, joining one phrase per
    /// entry with splitStr. Type 5 and unmatched codes add nothing, and prop ids other than 1 to 3
    /// are skipped, so there can be fewer phrases than entries.
    /// </summary>
    public static string getAwardName(string awardStr, string splitStr = "\n")
    {
        var itemArr = awardStr.Split(",".ToCharArray());
        string proStr = "";
        for (int i = 0; i < itemArr.Length; i++)
        {
            var itemStr = itemArr[i] ?? "";
            var itemStrArr = itemStr.Split("_".ToCharArray());
            string temStr = itemStrArr[0] ?? "";
            switch (temStr.Trim())
            {
                //金币
                case "2":
                    proStr += "金币x" + itemStrArr[1] + splitStr;
                    break;
                //钻石
                case "3":
                    proStr += "钻石x" + itemStrArr[1] + splitStr;
                    break;
                //角色
                case "4":
                    proStr += "解锁了新的角色 " + ROLE_NAMES[int.Parse(itemStrArr[1])] + splitStr;
                    break;
                case "5":
                    break;
                //当前角色升一级
                case "6":
                    proStr += "当前角色升一级" + splitStr;
                    break;
                //宠物
                case "7":
                    // Pet ids are 1-based here too, matching the granting methods.
                    proStr += "解锁了" + FairyManager.self.petInfos[int.Parse(itemStrArr[1]) - 1].petName + splitStr; ;
                    break;
                    //道具
                case "1":
                    if ((itemStrArr[1] ?? "") == "1")
                    {
                        proStr += "安全帽x" + itemStrArr[2] + splitStr;
                    }
                    else if ((itemStrArr[1] ?? "") == "2")
                    {
                        proStr += "吸铁石x" + itemStrArr[2] + splitStr;
                    }
                    else if ((itemStrArr[1] ?? "") == "3")
                    {
                        proStr += "开场飞行x" + itemStrArr[2] + splitStr;
                    }
                    break;
                //蛋
                case "8":
                    
                    // Egg phrases have no prefix or count, only the egg's name.
                    proStr += PetEggManager.GetInstance().GetPetEgg(itemStrArr[1] ?? "").name + splitStr;
                    break;
                //苹果
                case "9":
                    proStr += "苹果x" + itemStrArr[1] + splitStr;
                    break;
                //蜂蜜
                case "10":
                    proStr += "蜂蜜x" + itemStrArr[1] + splitStr;
                    break;
                //VIP
                case "11":
                    proStr += "黄金VIP特权" + splitStr;
                    break;
                default:
			
                    break;
            }
        }
        // The trailing separator is removed by its own length. With splitStr ", " the text
        // "金币x100, 钻石x5, " becomes "金币x100, 钻石x5". A string with no phrases stays "".
        if (proStr.Length > 1) proStr = proStr.Substring(0, proStr.Length - splitStr.Length);
        return proStr;
    }

    /// <summary>
    /// Returns {sprite name, count text} for one entry whose type code sits in the second field, so
    /// one leading field comes before it. "a_2_500" gives the coin sprite and "500", and "a_1_2_3"
    /// gives the magnet sprite and "3". A string without '_' returns {"", "0"}.
    /// </summary>
    public static string[] getAwardSpriteNameAndCount(string awardStr)
    {
        var itemStrArr = awardStr.Split('_');
        string spriteName = "";
        string count = "0";
        if (itemStrArr.Length > 1)
        {
            string temStr = itemStrArr[1] ?? "";
            // Unlike the other parsers, this one does not trim the type before matching.
            switch (temStr)
            {
                //道具
                case "1":
                    if ((itemStrArr[2] ?? "") == "1")
                    {
                        spriteName = UI_SPRITE_NAME_GAMERUN_SAFEHELEM;
                    }
                    else if ((itemStrArr[2] ?? "") == "2")
                    {
                        spriteName = UI_SPRITE_NAME_GAMERUN_MAGNET;
                    }
                    else if ((itemStrArr[2] ?? "") == "3")
                    {
                        spriteName = UI_SPRITE_NAME_GAMERUN_FLY;
                    }
                    else if ((itemStrArr[2] ?? "") == "4")
                    {
                        spriteName = UI_SPRITE_NAME_GAMERUN_DOUBLECOIN;
                    }
                    // The count is taken even when the prop id matches none of 1 to 4, giving an
                    // empty sprite name with that count.
                    count = itemStrArr[3];

                    break;
                //金币
                case "2":
                    spriteName = UI_SPRITE_NAME_COIN;
                    count = itemStrArr[2];
                    break;
                //钻石
                case "3":
                    spriteName = UI_SPRITE_NAME_DIAMOND;
                    count = itemStrArr[2];
                    break;
                //苹果
                case "9":
                    spriteName = UI_SPRITE_NAME_APPLE;
                    count = itemStrArr[2];
                    break;
                //蜂蜜
                case "10":
                    spriteName = UI_SPRITE_NAME_HONEY;
                    count = itemStrArr[2];
                    break;
                // Unlisted types keep the empty sprite name and the count "0".
                default:
                    break;

            }
        }
        return new string[] { spriteName, count }; ;
    }

    /// <summary>
    /// Grants an award string and returns text like addUserItem. It covers fewer codes, with no 11,
    /// 12, 13 or 20, and it skips a role that RoleManager already reports as unlocked.
    /// </summary>
    public static string giveDiscountAward(string awardStr)
    {
        Debug.Log("awardStr" + awardStr);
        var itemArr = awardStr.Split(",".ToCharArray());
        string proStr = "";
        for (int i = 0; i < itemArr.Length; i++)
        {
            var itemStr = itemArr[i] ?? "";
            var itemStrArr = itemStr.Split("_".ToCharArray());
            string temStr = itemStrArr[0] ?? "";
            switch (temStr.Trim())
            {
                //道具
                case "1":
                    if ((itemStrArr[1] ?? "") == "1")
                    {
                        proStr += "恭喜你获得安全帽x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.HELMET, int.Parse(itemStrArr[2] ?? ""));
                    }
                    else if ((itemStrArr[1] ?? "") == "2")
                    {
                        proStr += "恭喜你获得吸铁石x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.MAGIC, int.Parse(itemStrArr[2] ?? ""));
                    }
                    else if ((itemStrArr[1] ?? "") == "3")
                    {
                        proStr += "恭喜你获得开场飞行x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.STRATTING_FLY, int.Parse(itemStrArr[2] ?? ""));
                    }
                    else if ((itemStrArr[1] ?? "") == "4")
                    {
                        proStr += "恭喜你获得双倍金币x" + itemStrArr[2] + "\n";
                        PropManager.self.AddPropNum(PropType.DOUBLE_COIN, int.Parse(itemStrArr[2] ?? ""));
                    }
					
                    break;
                //金币
                case "2":
                    proStr += "恭喜你获得金币x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddCoin(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //钻石
                case "3":
                    proStr += "恭喜你获得钻石x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddDiamond(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //角色 
                case "4":
                    proStr += "恭喜你解锁新的角色 " + ROLE_NAMES[int.Parse(itemStrArr[1])] + "\n";
                    // Only the grant is guarded. An already-unlocked role still adds its unlock
                    // line to the returned text, even though onBuyRoleSuccess is not called again.
                    if (!RoleManager.self.IsRoleUnlock(int.Parse(itemStrArr[1])))
                    PlayerData.self.onBuyRoleSuccess(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //免费完整版
                case "5":
                    proStr += "恭喜获取免费完整版游戏 所有功能免费开放\n";
                    PaymentManagerDemo.instance.paymentSdk.getFreeVersion();
                    break;
                //当前角色升一级
                case "6":
                    proStr += "恭喜获得当前角色升一级\n";
                    RoleManager.self.UpCurLife(RoleManager.self.roleId);
                    break;
                //宠物
                case "7":
                    proStr += "恭喜你解锁了" + FairyManager.self.petInfos[int.Parse(itemStrArr[1]) - 1].petName + "\n";
                    FairyManager.self.unLockPet(int.Parse(itemStrArr[1]) - 1);
                    break;
                //蛋
                case "8":
                    proStr += "恭喜你获得了" + PetEggManager.GetInstance().GetPetEgg(itemStrArr[1] ?? "").name + "\n";
                    PetEggManager.GetInstance().onGotPetEgg(int.Parse(itemStrArr[1] ?? ""));
                    break;
                //苹果
                case "9":
                    proStr += "恭喜你获得了苹果x" + itemStrArr[1] + "\n";
                    ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + int.Parse(itemStrArr[1] ?? ""));
                    break;
                //蜂蜜
                case "10":
                    proStr += "恭喜你获得了蜂蜜x" + itemStrArr[1] + "\n";
                    ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + int.Parse(itemStrArr[1] ?? ""));
                    break;
                //红包
                case "14":
                    proStr += "恭喜你获得红包x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddRedEnvelope(int.Parse(itemStrArr[1]));
                    break;
                //西瓜
                case "19":
                    proStr += "恭喜你获得西瓜x" + itemStrArr[1] + "\n";
                    PlayerData.self.AddItem(ItemType.MELON, int.Parse(itemStrArr[1]));
                    break;
                
                default:
                    break;

            }
        }
        // Each line ends in "\n", so removing one character drops the final newline.
        if (proStr.Length > 1) proStr = proStr.Substring(0, proStr.Length - 1);
        return proStr;
    }
    /// <summary>
    /// Builds a one-line preview of an award string without granting anything, separating phrases
    /// with commas. Types 14 and 19 use the congratulation wording and end in "\n" instead, so a
    /// list that mixes them with others contains line breaks.
    /// </summary>
    public static string GetDiscountAwardStr(string awardStr)
    {
        var itemArr = awardStr.Split(",".ToCharArray());
        string proStr = "";
        for (int i = 0; i < itemArr.Length; i++)
        {
            var itemStr = itemArr[i] ?? "";
            var itemStrArr = itemStr.Split("_".ToCharArray());
            string temStr = itemStrArr[0] ?? "";
            switch (temStr.Trim())
            {
                //道具
                case "1":
                    if ((itemStrArr[1] ?? "") == "1")
                    {
                        proStr += "安全帽x" + itemStrArr[2] + ",";
                    }
                    else if ((itemStrArr[1] ?? "") == "2")
                    {
                        proStr += "吸铁石x" + itemStrArr[2] + ",";
                    }
                    else if ((itemStrArr[1] ?? "") == "3")
                    {
                        proStr += "开场飞行x" + itemStrArr[2] + ",";
                    }
                    else if ((itemStrArr[1] ?? "") == "4")
                    {
                        proStr += "双倍金币x" + itemStrArr[2] + ",";
                    }
                    break;
                //金币
                case "2":
                    proStr += "金币x" + itemStrArr[1] + ",";
                    break;
                //钻石
                case "3":
                    proStr += "钻石x" + itemStrArr[1] + ",";
                    break;
                //角色
                case "4":
                    // The preview indexes ROLE_NAMES with the raw id, the same 0 to 11 range that
                    // the granting methods use.
                    proStr += "解锁新的角色 " + ROLE_NAMES[int.Parse(itemStrArr[1])] + ",";
                    break;
                //免费完整版
                case "5":
                    proStr += "恭喜获取免费完整版游戏 所有功能免费开放,";
                    break;
                //当前角色升一级
                case "6":
                    proStr += "当前角色升一级,";
                    break;
                //宠物
                case "7":
                    proStr += "解锁" + FairyManager.self.petInfos[int.Parse(itemStrArr[1]) - 1].petName + ",";
                    break;
                //蛋
                case "8":
                    proStr += "获得" + PetEggManager.GetInstance().GetPetEgg(itemStrArr[1] ?? "").name + ",";
                    break;
                //苹果
                case "9":
                    proStr += "苹果x" + itemStrArr[1] + ",";
                    break;
                //蜂蜜
                case "10":
                    proStr += "蜂蜜x" + itemStrArr[1] + ",";
                    break;
                //红包
                case "14":
                    proStr += "恭喜你获得红包x" + itemStrArr[1] + "\n";
                    break;
                //西瓜
                case "19":
                    proStr += "恭喜你获得西瓜x" + itemStrArr[1] + "\n";
                    break;
                default:
                    break;
            }
        }
        // Dropping one character removes the trailing comma, or the trailing newline when the last
        // entry is type 14 or 19. "2_100,3_5" becomes "金币x100,钻石x5".
        if (proStr.Length > 1) proStr = proStr.Substring(0, proStr.Length - 1);
        Debug.Log("tipStr:" + proStr);
        return proStr;
    }

    /// <summary>
    /// The icon of an item by its award type and id (for props the prop id 1-4); "" for items
    /// without one.
    /// </summary>
    public static string GetItemSpriteName(int type, int id)
    {
        // Type codes follow addUserItem, so 19 and 20 map to the melon and peach icons, which
        // SetPropPic, getAwardSpriteNameAndCount and getVipSpritesName have no case for.
        switch (type)
        {
            case 1:
                if (id == 1) return UI_SPRITE_NAME_GAMERUN_SAFEHELEM;
                if (id == 2) return UI_SPRITE_NAME_GAMERUN_MAGNET;
                if (id == 3) return UI_SPRITE_NAME_GAMERUN_FLY;
                if (id == 4) return UI_SPRITE_NAME_GAMERUN_DOUBLECOIN;
                return "";
            case 2:
                return UI_SPRITE_NAME_COIN;
            case 3:
                return UI_SPRITE_NAME_DIAMOND;
            case 9:
                return UI_SPRITE_NAME_APPLE;
            case 10:
                return UI_SPRITE_NAME_HONEY;
            case 19:
                return UI_SPRITE_NAME_MELON;
            case 20:
                return UI_SPRITE_NAME_PEACH;
            default:
                return "";
        }
    }

    /// <summary>
    /// Returns one icon name per comma-separated entry, in the same order, so index i of the result
    /// belongs to entry i of str. Entries with no matching case, including prop id 4 and codes such
    /// as 19, leave their slot null rather than "".
    /// </summary>
    public static string[] getVipSpritesName(string str)
    {
        var itemArr = str.Split(",".ToCharArray());
        string[] spritesName = new string[itemArr.Length];
        for (int i = 0; i < itemArr.Length; i++)
        {
            var itemStr = itemArr[i] ?? "";
            var itemStrArr = itemStr.Split("_".ToCharArray());
            string temStr = itemStrArr[0] ?? "";
            temStr = temStr.Trim();
            switch (temStr)
            {
                //道具
                case "1":
                    // Only prop ids 1 to 3 are mapped here, matching getAwardName rather than the
                    // 1 to 4 of the other sprite lookups.
                    if ((itemStrArr[1] ?? "") == "1")
                    {
                        spritesName[i] = UI_SPRITE_NAME_GAMERUN_SAFEHELEM;
                    }
                    else if ((itemStrArr[1] ?? "") == "2")
                    {
                        spritesName[i] = UI_SPRITE_NAME_GAMERUN_MAGNET;
                    }
                    else if ((itemStrArr[1] ?? "") == "3")
                    {
                        spritesName[i] = UI_SPRITE_NAME_GAMERUN_FLY;
                    }
                    break;
                //金币
                case "2":
                    spritesName[i] = UI_SPRITE_NAME_COIN;
                    break;
                //钻石
                case "3":
                    spritesName[i] = UI_SPRITE_NAME_DIAMOND;
                    break;
                //苹果
                case "9":
                    spritesName[i] = UI_SPRITE_NAME_APPLE;
                    break;
                //蜂蜜
                case "10":
                    spritesName[i] = UI_SPRITE_NAME_HONEY;
                    break;
                default:
                    break;

            }
        }
        return spritesName;
    }
	
}
