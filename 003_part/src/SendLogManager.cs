/*
 * Builds analytics records for deaths, consumption, charges, output, snaps and page views, and
 * sends them field by field to a Java log class through Unity's Android bridge. Every send follows
 * the same order: initLogT with a LogParam type, that type's setters through CallStatic, then
 * sendLogT with the same type. Awake publishes the static instance, and initSendLogManager creates
 * the Java class. Until that happens, each send skips every Java call. The death, cost and charge
 * logs return early without network. They build composite id strings from GetCurGameType, honor
 * and pet data. The cost and charge logs also reset the payment manager's UI tags.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class SendLogManager:MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever instance ran Awake last.
    /// </summary>
    public static SendLogManager instance = null;
    /// <summary>
    /// Reassigned from the platform SDK's cost items on each SendDeathLog.
    /// </summary>
    public List<GameItem> mCostItems;


    /// <summary>
    /// Null until initSendLogManager runs; every send method tests it before any CallStatic.
    /// </summary>
    private  AndroidJavaClass mJavaClass;
    public void Awake()
    {
        Debug.Log("sendlog awake");
        instance = this;
    }

    public void initSendLogManager()
    {
        Debug.Log("before-----------");
             mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.LogAPI");
        Debug.Log("after-------");
    }

    /// <summary>
    /// Returns the code of the first check that matches. It gives 20 when the main UI shows without
    /// the role UI, 3 in a competition, the challenge sign type when one was entered, and 0
    /// otherwise. Example: with the main UI active and the role UI hidden it returns 20 even if the
    /// competition flag is set, because that test comes first.
    /// </summary>
    public int GetCurGameType()
    {
        int curType = -9999;
        if(UIManager.self.MainUI.activeInHierarchy&&!UIManager.self.RoleUI.activeInHierarchy)
        {
            return 20;
        }
        else
        if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition == true)
        {
            curType = 3;
            return curType;
        }
        else
        if (ChallengeManger.self !=null&& ChallengeManger.self.enterSignType != SignType.NotJoin)
        {
            // The sign type's number becomes the code, and SendDeathLog treats 11 and 13 as versus
            // modes that carry a win flag.
            curType = (int)ChallengeManger.self.enterSignType;
            return curType;
        }
        else
        {
            curType = 0;
            return curType;
        }
    }

    /// <summary>
    /// 上传死亡日志
    /// </summary>
    /// <param name="score">积分</param>
    /// <param name="distance">距离</param>
    /// <param name="revieveCount">复活次数</param>
    public void SendDeathLog(int score, int distance, int revieveCount, string heroId = "", int coin = 0)
    {
        // Without network the record is dropped and nothing is kept for later.
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false) return;
        int diamNum = PlayerData.Diamond;
        int roadName = GetCurGameType();
        int gameTime = Mathf.FloorToInt(PlayerControl.self.RunTime);
        mCostItems = PlatformSDKManager.instance.aldeniaSdk.costItems;
        string[] costItems = new string[mCostItems.Count];
        string costItemStr = "";
        string itemStr = GetPlayerItemData();
        // Whatever heroId the caller passes is replaced here by GetDeathHeroID's composite id.
        heroId = GetDeathHeroID();
        int result = 0;
        // Only codes 11 and 13 read a win or lose result from the challenge manager; every other
        // mode logs result 0.
        if (roadName == 11 || roadName == 13)
        {
            result = (ChallengeManger.self.vsUIState == VSState.Win) ? 1 : 0;
        }
        // Entries join as itemID_itemCount with commas only between them. For example, items (5,2)
        // and (7,1) give "5_2,7_1", and an empty list leaves an empty string.
        for (int i = 0; i < mCostItems.Count; i++)
        {
            costItems[i] = mCostItems[i].itemID + "_" + mCostItems[i].itemCount;
            if (i + 1 == mCostItems.Count)
            {
                costItemStr += costItems[i];
            }
            else
            {
                costItemStr += costItems[i] + ",";
            }
        }

        Debug.Log("costItemStr:   " + costItemStr);

        // This string mirrors the values sent below and only feeds the debug print, so a field
        // added to one should be added to the other.
        string dataLog =
                        "setDeathScore_" + score +
                        "\nsetDeathDistance_" + distance +
                        "\nsetDeathRoadName_" + roadName +
                        "\nsetDeathRevieveCount_" + revieveCount +
                        "\nsetDeathItemCosts_" + costItemStr +
                        "\nsetDeathDiamondNum_" + diamNum +
                        "\nsetDeathResult_" + result +
                        "\nsetDeathItems_" + itemStr +
                        "\nsetDeathGameStar_0" + "\nsetDeathCoinCollection_" + coin +
                        "\nsetDeathGameTime_" + gameTime +
                        "\nsetDeathPath_0" +
                        "\nsetDeathHeroId_" + heroId + "\n";
        Debug.Log(dataLog);
        if (mJavaClass != null)
        {
            Debug.Log("SendDeathLog---------------------");

            // The record type given to initLogT must match the one given to sendLogT at the end.
            // The setters in between belong to that type.
            mJavaClass.CallStatic("initLogT", (int)LogParam.DEATH_TYPE);
            mJavaClass.CallStatic("setDeathScore", score);
            mJavaClass.CallStatic("setDeathDistance", distance);
            mJavaClass.CallStatic("setDeathRoadName", roadName);
            mJavaClass.CallStatic("setDeathRevieveCount", revieveCount);
            mJavaClass.CallStatic("setDeathItemCosts", costItemStr);
            mJavaClass.CallStatic("setDeathDiamondNum", diamNum);
            mJavaClass.CallStatic("setDeathResult", result);
            mJavaClass.CallStatic("setDeathItems", itemStr);
            mJavaClass.CallStatic("setDeathGameStar", 0);
            mJavaClass.CallStatic("setDeathCoinCollection", coin);
            mJavaClass.CallStatic("setDeathGameTime", gameTime);
            mJavaClass.CallStatic("setDeathPath", 0);
            mJavaClass.CallStatic("setDeathHeroId", heroId);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.DEATH_TYPE, "");

            Debug.Log("sendLogT-----------------committed-------");
        }

    }

    public string GetDeathHeroID()
    {
        // Defaults to "0_0" when no pet egg is in the current game. The level is logged plus one,
        // so level 0 gives petId_1.
        string petEggId = "0_0";
        if (FairyManager.self.curGamePetEgg != null)
        {
            petEggId = FairyManager.self.curGamePetEgg.petId + "_" + (FairyManager.self.curGamePetEgg.level + 1);
        }
        // Layout is roleId_lives_petId_petLevel_0_0_0_0_gameType. For example, role 2 with 3
        // lives, no pet and game type 0 gives "2_3_0_0_0_0_0_0_0".
        string heroId = RoleManager.self.roleId + "_" + RoleManager.self.CurLifes[RoleManager.self.roleId] +
                            "_" + petEggId + "_0_0_0_0_" + GetCurGameType();
        return heroId;
    }

    /// <summary>
    /// 获取玩家宠物数据
    /// </summary>
    public string GetPetInfo()
    {
        string petInfo = "";
        // Each egg adds logId_state_value, checking the most advanced flag first. Fully hatched
        // logs level+1, first-hatched logs honey used, hatching logs 0, and collected-only logs 0.
        foreach (PetEggNode petEgg in PetEggManager.GetInstance().petEggDic.Values)
        {
            // Marks where this egg's text starts, so an egg with none of the flags set can be cut
            // back out.
            int petStart = petInfo.Length;
            petInfo += petEgg.GetLogId() + "_";
            if (petEgg.is2Hatched == 1)
            {
                petInfo = petInfo + (int)PetState.Maturity + "_" + (petEgg.level + 1) + ",";
            }
            else if (petEgg.is1Hatched == 1)
            {
                petInfo = petInfo + (int)PetState.Hatched + "_" + petEgg.hatchHoneyUsed + ",";
            }
            else if (petEgg.is1Hatching == 1)
            {
                petInfo = petInfo + (int)PetState.Growing + "_0,";
            }
            else if (petEgg.isCollected == 1)
            {
                petInfo = petInfo + (int)PetState.Unlock + "_0,";
            }
            else
            {
                petInfo = petInfo.Substring(0, petStart);
                continue;
            }
        }
        // Drops the trailing comma; with no qualifying eggs the string stays empty.
        if (petInfo.Length > 0)
        {
            petInfo = petInfo.Substring(0, petInfo.Length - 1);
        }
        return petInfo;
    }

    /// <summary>
    /// 获取玩家物品数据
    /// </summary>
    public string GetPlayerItemData()
    {
        // A fixed list of awardType_amount pairs is followed by the pet info. When GetPetInfo
        // returns empty, the result ends with a comma.
        string itemInfo = (int)GameAwardType.FOOD_APPLE + "_" + ItemDropMgr.GetFoodApple() + "," + (int)GameAwardType.FOOD_HONEY + "_" + ItemDropMgr.GetFoodHoney() + "," + (int)GameAwardType.PEARL + "_" + JewelManager.instance.GetJewelValue(JewelType.TYPE_CHEST, "0000") + ","+(int)GameAwardType.FLYER_DOUBLE + "_"+PropManager.startFlyerNum+","+(int)GameAwardType.COLLECT_DOUBLE+"_"+PropManager.playtimeDoubleCoinNum+","+ (int)GameAwardType.MAGNETIC + "_" + PropManager.magnetNum +
                          "," + (int)GameAwardType.HELMET + "_" + PropManager.helmetNum + "," + (int)GameAwardType.MELON + "_" + PlayerData.Melon + "," + (int)GameAwardType.PEACH + "_" + PlayerData.Peach + "," + GetPetInfo();
        return itemInfo;
    }

    /// <summary>
    /// 发送消费日志
    /// </summary>
    /// <param name="itemId">消费的物品id</param>
    /// <param name="diamNum">消费的钻石数目</param>
    public void SendCostLog(int itemId, int diamNum = 0, CostType costType = CostType.None, int itemType = 1, int itemTypeId = 1)
    {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false) return;

        // In the rank PK mode the id gains 36000 (805 becomes 36805), and that offset id also goes
        // into heroId.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel == true)
        {
            itemId = itemId + 36000;
            Debug.Log("sendCoinCostLogRanck360: " + itemId);
        }

        int honouId = AdvancedManager.instance.honorIndex;
        // Same layout as GetChargeOrCostHeroID: 0_itemId_honorIndex_0_0_gameType.
        string heroId = 0 + "_" + itemId + "_" + honouId + "_0_0_" + GetCurGameType() ;
        int chargeLevel = GetChargeLevel();     //获取激活进入消费界面的道路难度
        int consumeUI = (int)PaymentManagerDemo.instance.consumeUI;

        // The debug text shows costType and consumeUI both by name and by number; only the numbers
        // are sent.
        string logData = "setConsumeItemId_" + itemId +
                         "\nsetConsumeDistance_" + chargeLevel +
                         "\nsetConsumeMaxLevel_0" +
                         "\nsetConsumeCardNum_" + costType +
                         "\nsetConsumeCardNumsend_" + (int)costType +
                         "\nsetConsumeDiamondNum_" + diamNum +
                         "\nsetConsumeHeroId_" + heroId +
                         "\nsetConsumePath_" + PaymentManagerDemo.instance.consumeUI +
                         "\nsetConsumePathSend_" + consumeUI;
        Debug.Log("CostLogData:" + logData);
        if (mJavaClass != null)
        {
            Debug.Log("SendeCostLog---------------------");
            mJavaClass.CallStatic("initLogT", (int)LogParam.CONSUME_TYPE);
            mJavaClass.CallStatic("setConsumeItemId", itemId);
            mJavaClass.CallStatic("setConsumeDistance", chargeLevel);
            mJavaClass.CallStatic("setConsumeMaxLevel", 0);
            mJavaClass.CallStatic("setConsumeCardNum", (int)costType);
            mJavaClass.CallStatic("setConsumeDiamondNum", diamNum);
            mJavaClass.CallStatic("setConsumeHeroId", heroId);
            mJavaClass.CallStatic("setConsumePath", consumeUI);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.CONSUME_TYPE, "");

            Debug.Log("sendLogT-----------------committed-------");
        }

        // Both tags are cleared even when the Java class is missing. They stay set only when the
        // no-network return fires first.
        PaymentManagerDemo.instance.consumeUI = UITag.None;
        PaymentManagerDemo.instance.chargeUI = UITag.None;
    }


    /// <summary>
    /// 发送充值日志
    /// </summary>
    public void SendChargeLog(int chargeId)
    {


        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false) return;

        // Same 36000 offset as SendCostLog. The charge item lookup below then uses the offset id.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel == true)
        {
            chargeId = chargeId + 36000;
            Debug.Log("chargeId360ChargeCheck: " + chargeId);
        }

        ChargeItem item = PaymentManagerDemo.instance.getChargeItem(chargeId);
        float chargeMoney = item.price;
        int roadName = GetCurGameType();
        int chargeUi = (int)PaymentManagerDemo.instance.chargeUI;
        int chargeLevel = GetChargeLevel();
        int honouId = AdvancedManager.instance.honorIndex;
        // Layout is 0_chargeId_honorIndex_0_0_gameType; this value goes to the setChargeHeroId
        // call.
        string consumeHeroId = 0+ "_" + chargeId + "_" + honouId + "_0_0_"+GetCurGameType();
        string logData = "setChargeMoney_" + chargeMoney +
                         "\nsetChargeId_" + chargeId +
                         "\nsetChargeLevel_" + chargeLevel +
                         "\nsetChargeMaxLevel_0" +
                         "\nsetChargeHeroId_"+
                         "\nsetConsumeHeroId_" + consumeHeroId +
                         "\nsetChargePath_" + PaymentManagerDemo.instance.chargeUI +
                         "\nsetChargePathsend_" + chargeUi+
                         "\n";

        Debug.Log("ChargeLogData:" + logData);
        if (mJavaClass != null)
        {
            Debug.Log("SendChargeLog----------------------");
            mJavaClass.CallStatic("initLogT", (int)LogParam.CHARGE_TYPE);
            mJavaClass.CallStatic("setChargeMoney", chargeMoney);
            mJavaClass.CallStatic("setChargeId", chargeId);
            mJavaClass.CallStatic("setChargeLevel", chargeLevel);
            mJavaClass.CallStatic("setChargeMaxLevel", 0);
            mJavaClass.CallStatic("setChargeHeroId", consumeHeroId);
            mJavaClass.CallStatic("setChargePath", chargeUi);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.CHARGE_TYPE, "");
            Debug.Log("sendLogT-----------------committed-------");
        }
        // Tags reset as in SendCostLog. The channel SDK then gets its own pay log with the same
        // chargeId, including any offset.
        PaymentManagerDemo.instance.chargeUI = UITag.None;
        PaymentManagerDemo.instance.consumeUI = UITag.None;
        PlatformSDKManager.instance.channelSDK.sendPayLog(chargeId);

    }

    /// <summary>
    /// 产出日志
    /// </summary>
    public void SendOutPutLog()
    {
        // Sends a record whose fields are all zero or empty. There is no network check here.
        if (mJavaClass != null)
        {
            Debug.Log("SendOutPutLog------------------");
            mJavaClass.CallStatic("initLogT", (int)LogParam.OUTPUT_TYPE);
            mJavaClass.CallStatic("setOutPutType", 0);
            mJavaClass.CallStatic("setOutPutGamemode", 0);
            mJavaClass.CallStatic("setOutPutItems", "");
            mJavaClass.CallStatic("sendLogT", (int)LogParam.OUTPUT_TYPE, "");
            Debug.Log("sendLogT  committed------------------");
        }
    }

    /// <summary>
    /// Like SendOutPutLog, this sends only zero or empty fields and skips the network check.
    /// </summary>
    public void SendSnapLog()
    {
        if (mJavaClass != null)
        {
            Debug.Log("SendSnapLog------------------");
            mJavaClass.CallStatic("initLogT", (int)LogParam.SNAP_TYPE);
            mJavaClass.CallStatic("setSnapHeroId", "");
            mJavaClass.CallStatic("setSnapItems", "");
            mJavaClass.CallStatic("setSnapLevel", 0);
            mJavaClass.CallStatic("setSnapPetId", "");
            mJavaClass.CallStatic("setSnapType", 0);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.SNAP_TYPE, "");
            Debug.Log("sendLogT  committed------------------");
        }
    }

    /// <summary>
    /// With the defaults it sends a type-0 record with empty from, to and remark. Unlike the death,
    /// cost and charge logs, it has no network check.
    /// </summary>
    public void SendPageLog(int type = 0,string pageFrom="",string pageTo="",string des="")
    {
        string logData = "setPageType_" + type +
                         "\nsetPageFrom_" + pageFrom +
                         "\nsetPageTo_" + pageTo +
                         "\nsetPageRemark_" + des +
                         "\n";
        Debug.Log("PageLogData:" + logData);
        if (mJavaClass != null)
        {
            Debug.Log("SendPageLog------------------");
            mJavaClass.CallStatic("initLogT", (int)LogParam.PAGE_TYPE);
            mJavaClass.CallStatic("setPageType", type);
            mJavaClass.CallStatic("setPageFrom", pageFrom);
            mJavaClass.CallStatic("setPageTo", pageTo);
            mJavaClass.CallStatic("setPageRemark", des);
            mJavaClass.CallStatic("sendLogT", (int)LogParam.PAGE_TYPE, "");
            Debug.Log("sendLogT  committed------------------");
        }
        
    }


    /// <summary>
    /// Reports how often each page was shown ("pageId_count,..."), as a page log.
    /// </summary>
    public void SendPageShownLog(Dictionary<int, int> shownCounts)
    {
        // Each pair becomes key_value, joined by commas in dictionary enumeration order; {3:2,
        // 5:1} gives "3_2,5_1". An empty dictionary sends an empty remark.
        List<string> counts = new List<string>();
        foreach (KeyValuePair<int, int> page in shownCounts)
        {
            counts.Add(page.Key + "_" + page.Value);
        }
        SendPageLog(0, "", "", string.Join(",", counts.ToArray()));
    }

    /// <summary>
    /// With itemTypeID 0, honor index 2 and game type 0, this returns "0_0_2_0_0_0".
    /// </summary>
    private string GetChargeOrCostHeroID(int itemType = 1, int itemTypeID = 0)
    {
        int honouId = AdvancedManager.instance.honorIndex;
        string heroId = 0 + "_" + itemTypeID + "_" + honouId + "_0_0_"+GetCurGameType();
        return heroId;
    }

    /// <summary>
    /// Gives the game type only while the running-game UI is active; anywhere else it returns
    /// -9999. The cost and charge logs send that value as their distance or level field.
    /// </summary>
    public int GetChargeLevel()
    {
        if (UIManager.self.GameRunUI.activeInHierarchy) return GetCurGameType();
        else return -9999;
    }

}
