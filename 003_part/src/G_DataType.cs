/// <summary>
/// The values GameDataManager keeps: the login step the start has reached (the start sets the
/// game's step id) and the config version the server announces.
/// </summary>
public enum G_DataType
{
    ApplicationCurLoginStep,
    CONFIG_VER_V2,
}
