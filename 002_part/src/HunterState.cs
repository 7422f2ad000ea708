/// <summary>
/// Three hunter states, Normal, BackoutScreen and IntoScreen, numbered from zero.
/// </summary>
public enum HunterState
{
    Normal,
    BackoutScreen,
    IntoScreen

}
