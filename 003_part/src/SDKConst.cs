/// <summary>
/// The cost kinds of the iOS purchase logs, given as the cost type the log takes (CostType).
/// </summary>
public static class SDKConst
{
    public static class CostType
    {
        public const global::CostType None = global::CostType.None;
    }
}
