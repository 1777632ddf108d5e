namespace Galnetix.VRPro.Ups
{
    /// <summary>
    /// Called when the streams of a video could not be resolved.
    /// </summary>
    public delegate void UpsErrorCallback(string errorMsg);
}
