/// <summary>
/// A callback with no data: a tip's OK/cancel, a reward screen closing, a download finishing.
/// </summary>
public delegate void CallBack_Void();
