namespace IVR
{
/// <summary>
/// Which eye a camera or texture belongs to. The values are texture slot offsets within a pair.
/// </summary>
public enum EyeType
{
    LEFT_EYE = 0,
    RIGHT_EYE = 1
}
}
