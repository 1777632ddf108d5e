/// <summary>
/// Delegate type that takes one string and returns nothing.
/// </summary>
public delegate void DelegateVoidString(string s);
