namespace Galnetix.VRPro.Ups
{
    /// <summary>
    /// Called with the resolved streams of a video.
    /// </summary>
    public delegate void UpsCallback(UVideoInfo videoInfo);
}
