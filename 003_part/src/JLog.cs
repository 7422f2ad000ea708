/// <summary>
/// Ids of the logs the SDK's log switch list covers (flag i-1 switches log i).
/// </summary>
public enum JLog
{
    Task = 9,
}
