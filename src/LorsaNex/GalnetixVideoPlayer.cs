namespace LorsaNex
{
    /// <summary>
    /// Named only by the CardVideoPlayerDict alias of the card proxies; no code uses it.
    /// </summary>
    public class GalnetixVideoPlayer
    {
    }
}
