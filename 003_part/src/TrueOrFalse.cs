/// <summary>
/// A yes flag passed where the logs take an int (1 yes).
/// </summary>
public static class TrueOrFalse
{
    public const int YES = 1;
}
