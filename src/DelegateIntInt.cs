/// <summary>
/// Delegate type that takes one int and returns an int.
/// </summary>
public delegate int DelegateIntInt(int i);
