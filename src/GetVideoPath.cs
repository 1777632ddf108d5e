using System.Collections.Generic;

/// <summary>
/// The segment URLs of one format of a play-info payload.
/// </summary>
public static class GetVideoPath
{
    /// <summary>
    /// format is one of "m3u8", "m3u8_flv", "m3u8_hd", "m3u8_mp4"; an unknown format or a payload
    /// without that format gives an empty list.
    /// </summary>
    public static List<string> getUrl(PlayInfo info, string format)
    {
        List<string> urls = null;
        if (info != null && info.results != null)
        {
            switch (format)
            {
                case "m3u8":
                    urls = info.results.m3u8;
                    break;
                case "m3u8_flv":
                    urls = info.results.m3u8_flv;
                    break;
                case "m3u8_hd":
                    urls = info.results.m3u8_hd;
                    break;
                case "m3u8_mp4":
                    urls = info.results.m3u8_mp4;
                    break;
            }
        }
        return urls == null ? new List<string>() : new List<string>(urls);
    }
}
