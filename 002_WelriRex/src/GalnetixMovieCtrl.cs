using System;

/// <summary>
/// The app's video player: the MediaPlayerCtrl decoder with the start position set before a load,
/// the load that names the stream's audio and stream-switch needs, the render-texture choice and the
/// buffering callbacks.
/// </summary>
public class GalnetixMovieCtrl : MediaPlayerCtrl
{
    /// <summary>
    /// Set for local 360 videos, which render through a render texture.
    /// </summary>
    public bool useRenderTexture;

    public Action OnBufferingStart;
    public Action OnBufferingEnd;

    /// <summary>
    /// Where the next loaded video starts, in milliseconds; used once.
    /// </summary>
    private int seekPosition;

    public void SetSeekPosition(int iSeek)
    {
        seekPosition = iSeek;
    }

    public override void Load(string strFileName)
    {
        base.Load(strFileName);
        if (seekPosition > 0)
        {
            SeekTo(seekPosition);
            seekPosition = 0;
        }
    }

    /// <summary>
    /// The stand-in decoder has no audio tracks or alternative streams, so the two flags change
    /// nothing in how it opens the url.
    /// </summary>
    public void Load(string strFileName, bool needSpatialAudio, bool needSwitchStream)
    {
        Load(strFileName);
    }
}
