/// <summary>
/// The build kind read from the MelneRo plugin config ("publishType"); it decides how the USB
/// device check is made.
/// </summary>
public enum PublishType
{
    Debug = 0,
    SelfTest = 1,
}
