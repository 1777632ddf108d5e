namespace IVR
{
/// <summary>
/// Render event sent to the native plugin; its value is the 5-bit event type of UnityPluginSender.
/// </summary>
public enum UnityRenderType
{
}
}
