/// <summary>
/// A callback given a text, such as the id a shortfall prompt confirms.
/// </summary>
public delegate void CallBack_Void_S(string data);
