/// <summary>
/// Value payload holding one float, the gaze distance.
/// </summary>
public struct GazeEventArgs
{
  public float distance;
}
