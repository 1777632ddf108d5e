namespace IVR
{
/// <summary>
/// Eye profile of the headset, in metres. A struct, so IVRStruct can fill its field in place.
/// </summary>
public struct IVREyeInfo
{
    public float ipd;
    public float eyeHeight;
    public float eyeDepth;
    public float neckHeight;
}
}
