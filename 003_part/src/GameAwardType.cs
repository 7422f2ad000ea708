/// <summary>
/// The kinds of item the death log lists with their counts ("kind_count,...").
/// </summary>
public enum GameAwardType
{
    FOOD_APPLE = 1,
    FOOD_HONEY = 2,
    PEARL = 3,
    FLYER_DOUBLE = 4,
    COLLECT_DOUBLE = 5,
    MAGNETIC = 6,
    HELMET = 7,
    MELON = 8,
    PEACH = 9,
}
