/// <summary>
/// Join modes with fixed integer codes: zero means not joined, and the revenge entry is minus one.
/// </summary>
public enum SignType
{
    NotJoin = 0,
    Full_Diamond = 1,
    Full_Coin = 2,
    Single_Coin1 = 11,
    Single_Coin2 = 12,
    Single_Diamond1 = 13,
    Single_Diamond2 = 14,
    Single_revenge = -1,
}
