/// <summary>
/// Value payload holding a controller index, flags, and pad X and Y positions.
/// </summary>
public struct ClickedEventArgs
{
  public uint controllerIndex;
  public uint flags;
  public float padX;
  public float padY;
}
