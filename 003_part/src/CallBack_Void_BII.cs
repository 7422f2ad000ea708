/// <summary>
/// A callback given a result and two numbers, such as a VIP purchase's result.
/// </summary>
public delegate void CallBack_Void_BII(bool result, int param1, int param2);
