namespace IVR
{
/// <summary>
/// The input switch: true while IVRInputHandler has the hand controller active.
/// </summary>
public static class IVRInput
{
    public static bool UseHandler { get; set; }
}
}
