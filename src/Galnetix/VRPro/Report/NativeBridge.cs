namespace Galnetix.VRPro.Report
{
    /// <summary>
    /// State shared with the native host: whether playback was entered from the host's own play
    /// request, so leaving it reports the way back home.
    /// </summary>
    public static class NativeBridge
    {
        public static bool EnterFromPlay { get; set; }
    }
}
