using System;

/// <summary>
/// The app's video player: the MediaPlayerCtrl decoder with the start position set before a load and
/// the load that names the stream's audio and stream-switch needs.
/// </summary>
public class GalnetixMovieCtrl : MediaPlayerCtrl
{
    /// <summary>
    /// The player sets these, but MediaPlayerCtrl renders every video to its target materials and
    /// reports no buffering, so nothing reads them.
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
    /// MediaPlayerCtrl has no audio tracks or alternative streams to choose, so the two flags change
    /// nothing in how it opens the url.
    /// </summary>
    public void Load(string strFileName, bool needSpatialAudio, bool needSwitchStream)
    {
        Load(strFileName);
    }
}
