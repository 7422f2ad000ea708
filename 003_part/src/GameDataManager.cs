using System.Collections.Generic;

/// <summary>
/// Values the game learns while it starts (login step, server config version), kept for the run.
/// </summary>
public static class GameDataManager
{
    private static Dictionary<G_DataType, int> values = new Dictionary<G_DataType, int>();

    /// <summary>
    /// Starts a run with no values set.
    /// </summary>
    public static void Initialize()
    {
        values.Clear();
    }

    public static void setVal(G_DataType type, int val)
    {
        values[type] = val;
    }

    /// <summary>
    /// The value set for type, 0 when none is.
    /// </summary>
    public static int getVal(G_DataType type)
    {
        int val;
        return values.TryGetValue(type, out val) ? val : 0;
    }
}
