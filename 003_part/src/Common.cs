/*
 * Declares enums and one interface shared across the game. Most enums fix their numbers
 * explicitly, and those numbers matter wherever a member is cast to int. For example, LogParam
 * values are passed as the record type to the Java log calls in SendLogManager, and CostType is
 * sent there as a number.
 */
using UnityEngine;





#region"　enum define from java　"








public enum FairyMode
{
    None = 0,
    Debility = 1,
    Welfare = 2,
    Poor = 3,
    Rich  = 4
}





#endregion
public enum ClickRewardType
{
    Coin = 0,
    Prop1 = 1,
    Prop2 = 2,
    Prop3 = 3,
    Prop4 = 4,
    None = 5,

}

public enum H_PayType
{
    ByDiamond = 0,   //玩家里钻石购买，此时，玩家一旦点击，不管面板钱币数量，直接花费，不再进行其他操作
    ByCoin = 1,   //玩家利用金币购买，非钻石购买对象
    ByMelon = 2,//购买和蜜
    ByPeach= 3,//苹果
    ByRMB = 4,//人民币购买
}

public enum PushEggUIFrom
{
    None,
    ChallengeUIAndMain,
    OnMain,
    InHonorUI
}

//人物类型
public enum RoleType
{
    熊大,
    熊二,
    光头强,

}

/// <summary>
/// ShowAnim takes a jagged icon array plus a tip array. SendCardToServer is a separate call with no
/// arguments.
/// </summary>
public interface IOpenBox
{
    void ShowAnim(int[][] iconArr, string[] tipArr);

    void SendCardToServer();
}

public enum PreChristmasRewardUI
{
    ChristmasUI = 0,
    PetUI = 1,
}


/// <summary>
/// Member names count from 1 but values count from 0, so level3 is 2.
/// </summary>
public enum ConvertLevel
{
    level1 = 0,
    level2 = 1,
    level3 = 2,
    level4 = 3,
    level5 = 4,
}

public enum LuckBagRole
{
    功夫熊大=0,
    光头强=1,
    动感熊大=2,
    结束=3,
}
public enum PuzzleType
{
    BearDoll1 = 0,
    BearDoll2 = 1,
    BearDoll3 = 2,
    BearDoll4 = 3,
    BearDoll5 = 4,
    BearDoll6 = 5,
}

//玩家段位等级
public enum PlayerRank
{
    Bronze,
    Silver,
    Gold,
    /// <summary>
    /// Free shares Bronze's value 0, so a switch cannot carry case labels for both.
    /// </summary>
    Free = Bronze // the first rank, which with a level grants the free opening flight
}

public enum CPConditionType
{
    NONE=0,
    OWN_ROLE_COUNT=1,OWN_PET_COUNT=2,
}

public enum  PetCostType
{
    COIN = 1, DIAMOND = 2,
}

/// <summary>
/// Each value is passed to both initLogT and sendLogT as the record type. The numbering skips 4,
/// going from CHARGE_TYPE 3 to OUTPUT_TYPE 5.
/// </summary>
public enum LogParam
{
    DEATH_TYPE = 1,//死亡参数类型
    CONSUME_TYPE = 2,//消费参数类型
    CHARGE_TYPE = 3,//充值参数类型
    OUTPUT_TYPE = 5,//产出参数类型
    SNAP_TYPE = 6//抓娃娃参数类型
    ,CLICK_TYPE=7,//10个锦囊类型
    PAGE_TYPE=8//界面跳转类型
}

public enum RedEnvelopeOpenType
{
    openFailed,
    openNormal,
    openCritical
}

public enum ResurrectionAwardType
{
	None =0,Props =1, Coin = 2,Box =3,PetFood = 4,Cup = 5,Pet = 6
}

public enum MissionType
{
    None = 0, RunDistance = 1, CollectProp = 2, CollectCoin = 3, TotalCoin = 4,ReachScore = 5,UseItem = 6,SlideObstacle = 7,JumpObstacle = 8,AttackObstacle = 9,DefeatBoss = 10,
    Lottery = 11,PlayTime = 12,BuyItem = 13,OwnedRoles = 14,ReachItem = 15,AvoidObstacle = 16,OwnedPets = 17,UnlockLevel = 18,PassLevel = 19
    
}

public enum PetEggDropType
{
    TOTAL_LOGIN_COUNT = 1, //登录次数
    TOTAL_DISTANCE = 2, //总里程
    TOTAL_GAME_COUNT = 3, //总跑酷次数
    SINGLE_DISTANCE = 4, //单局里程
    TOTAL_PET_COUNT = 5, //已经获得的宠物数
    TOTAL_COIN_CLOLLECT_COUNT = 6, //跑酷收集总金钱数量
    TOTAL_PK_COUNT = 7, //总约战次数
    TOTAL_KICK_ANIMAL_COUNT = 8, //总脚踢动物数
    TOTAL_BEAT_GTQ_COUNT = 9, //总击败光头强次数
    TOTAL_ROLE_COUNT = 10, //拥有熊的总数
    TOTAL_USE_ITEM_COUNT = 11, //使用道具次数
    TOTAL_CONTINUOUSELY_COMPLETE_EVERYDAYTASK = 12, //连续完成每日任务
}

public enum ShowType
{
    login,Rank,pet
}

public enum CardType
{
    V1 ,V2 
}




public enum ChristRewardUIType
{
    RoleType,PetType
}



/// <summary>
/// SendCostLog sends (int)costType as its card-number field, so None sends 0 and Pearl sends 5.
/// </summary>
public enum CostType
{
    None = 0,
    Diamond = 1,//钻石
    Coin = 2,//金币
    Melon = 3,//和蜜
    Peach = 4,//苹果
    Pearl = 5,//珍珠

}
