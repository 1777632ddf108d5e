namespace Galnetix.VRPro.Ups
{
    /// <summary>
    /// One stream of a video: its format (stream_type, e.g. "mp4hd2") and its playlist address.
    /// </summary>
    public class UStream
    {
        public string stream_type;
        public string m3u8_url;
    }
}
