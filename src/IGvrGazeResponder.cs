/// <summary>
/// Callbacks an object implements to react to gaze enter, exit and trigger.
/// </summary>
public interface IGvrGazeResponder
{
  void OnGazeEnter();

  void OnGazeExit();

  void OnGazeTrigger();
}
