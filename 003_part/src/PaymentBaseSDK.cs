/// <summary>
/// The purchase ids of the iOS shop (IOSPaymentManager.onPayEquips): the six App Store products,
/// the roles 2..8 (200 + role id), skill upgrades, props, pet food, revive and the all-in pack.
/// CHARGE_ID_n is the n-th App Store product as a paid purchase comes back.
/// </summary>
public class PaymentBaseSDK
{
    public const int CHARGE_ID_1 = 1;
    public const int CHARGE_ID_2 = 2;
    public const int CHARGE_ID_3 = 3;
    public const int CHARGE_ID_4 = 4;
    public const int CHARGE_ID_5 = 5;
    public const int CHARGE_ID_6 = 6;

    public enum CostType
    {
        SHAO_1 = 1,
        SHAO_2 = 2,
        SHAO_3 = 3,
        SHAO_4 = 4,
        SHAO_5 = 5,
        SHAO_6 = 6,

        ROLE_2 = 202,
        ROLE_3 = 203,
        ROLE_4 = 204,
        ROLE_5 = 205,
        ROLE_6 = 206,
        ROLE_7 = 207,
        ROLE_8 = 208,

        SKILL_WINGMAN_LVUP = 301,
        SKILL_RESCUE_LVUP = 302,
        SKILL_RETRO_LVUP = 303,
        SKILL_INRAGE_LVUP = 304,
        SKILL_BUFF_CAPACITY = 305,

        COIN_10000 = 401,
        HELMET = 402,
        MAGNET = 403,
        INVINCIBLE = 404,
        MULTCOIN = 405,
        LUCKCODE = 406,
        ITEM_PACKGE = 407,

        PEANUT_1 = 501,
        PEANUT_2 = 502,
        COOKIES_1 = 503,
        COOKIES_2 = 504,

        SURVIVAL = 601,
        EVERYDAY = 602,
    }
}
