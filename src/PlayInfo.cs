using System.Collections.Generic;

/// <summary>
/// A play-info payload: the segment URLs of each format.
/// </summary>
public class PlayInfo
{
    public class Results
    {
        public List<string> m3u8;
        public List<string> m3u8_flv;
        public List<string> m3u8_hd;
        public List<string> m3u8_mp4;
    }

    public Results results;
}
