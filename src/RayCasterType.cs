/// <summary>
/// What the gaze ray starts from: the headset, or a hand controller when one is connected.
/// </summary>
public enum RayCasterType
{
    RAY_CASTER_HELMET,
    RAY_CASTER_CONTROLLER,
}
