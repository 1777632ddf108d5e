/// <summary>
/// Delegate type with no parameters that returns an int.
/// </summary>
public delegate int DelegateIntVoid();
