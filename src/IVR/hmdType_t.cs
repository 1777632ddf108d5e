namespace IVR
{
/// <summary>
/// Headset platform as the native library reports it.
/// </summary>
public enum hmdType_t
{
    HMD_SAMSUNG_7420_P3
}
}
