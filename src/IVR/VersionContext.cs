namespace IVR
{
/// <summary>
/// SDK version as major, middle and minor numbers.
/// </summary>
public struct VersionContext
{
    public int Max;
    public int Middle;
    public int Min;
}
}
