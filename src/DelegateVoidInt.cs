/// <summary>
/// Delegate type that takes one int and returns nothing.
/// </summary>
public delegate void DelegateVoidInt(int i);
