/// <summary>
/// A callback told whether it worked: a purchase's result, a card screen closing.
/// </summary>
public delegate void CallBack_Void_B(bool result);
