// Stand-in for Easy Movie Texture's MediaPlayerCtrl (global), the video decoder and renderer, written from
// the calls. No video is decoded: a loaded url becomes ready on the next frame (OnReady) and then
// plays unless paused or stopped before; while it plays its position moves on by the engine's frame
// time; the first playing frame raises OnVideoFirstFrameReady and also puts the video texture on the
// renderers of m_TargetMaterial, and reaching the duration raises OnEnd. The duration is the url's
// "duration" query value in milliseconds, else 600000 ms; the picture is 1920x1080. An empty url
// fails on the next frame with OnVideoError.
// Callbacks come from Update, never from Load, so they may be set after Load.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    private const int DefaultDurationMs = 600000;
    private const int VideoWidth = 1920;
    private const int VideoHeight = 1080;

    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        READY,
        END,
        PLAYING,
        PAUSED,
        STOPPED,
        ERROR
    }

    public enum MEDIAPLAYER_ERROR
    {
        MEDIA_ERROR_DECODER_INITIALIZATION_FAILED,
        MEDIA_ERROR_DROPPED_FRAMES,
        MEDIA_ERROR_EXTRA_Parser,
        MEDIA_ERROR_EXTRA_DecoderInitialization
    }

    public delegate void VideoReady();

    public delegate void VideoEnd();

    public delegate void VideoFirstFrameReady();

    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

    /// <summary>The url last asked for with Load.</summary>
    public string m_strFileName;

    public GameObject[] m_TargetMaterial;

    public VideoReady OnReady;

    public VideoEnd OnEnd;

    public VideoFirstFrameReady OnVideoFirstFrameReady;

    public VideoError OnVideoError;

    private MEDIAPLAYER_STATE state = MEDIAPLAYER_STATE.NOT_READY;
    private bool loading;
    private bool playWhenReady;
    private bool firstFrameShown;
    private float positionMs;
    private int durationMs;
    private Texture2D texture;

    public virtual void Load(string strFileName)
    {
        m_strFileName = strFileName;
        state = MEDIAPLAYER_STATE.NOT_READY;
        loading = true;
        // As with Easy Movie Texture's auto-play (on by default), a loaded video plays once ready
        // unless it is paused or stopped first.
        playWhenReady = true;
        firstFrameShown = false;
        positionMs = 0f;
        durationMs = 0;
        texture = null;
    }

    public virtual void UnLoad()
    {
        state = MEDIAPLAYER_STATE.NOT_READY;
        loading = false;
        playWhenReady = false;
        positionMs = 0f;
        durationMs = 0;
        texture = null;
    }

    public virtual void Play()
    {
        switch (state)
        {
            case MEDIAPLAYER_STATE.NOT_READY:
                playWhenReady = loading;
                break;
            case MEDIAPLAYER_STATE.END:
            case MEDIAPLAYER_STATE.STOPPED:
                positionMs = 0f;
                state = MEDIAPLAYER_STATE.PLAYING;
                break;
            case MEDIAPLAYER_STATE.READY:
            case MEDIAPLAYER_STATE.PAUSED:
                state = MEDIAPLAYER_STATE.PLAYING;
                break;
        }
    }

    public virtual void Pause()
    {
        if (state == MEDIAPLAYER_STATE.PLAYING)
        {
            state = MEDIAPLAYER_STATE.PAUSED;
        }
        playWhenReady = false;
    }

    public virtual void Stop()
    {
        if (state == MEDIAPLAYER_STATE.READY || state == MEDIAPLAYER_STATE.PLAYING
            || state == MEDIAPLAYER_STATE.PAUSED || state == MEDIAPLAYER_STATE.END)
        {
            state = MEDIAPLAYER_STATE.STOPPED;
            positionMs = 0f;
        }
        playWhenReady = false;
    }

    /// <summary>Moves to iSeek milliseconds (kept within the video); before ready, from where it will start.</summary>
    public virtual void SeekTo(int iSeek)
    {
        if (state == MEDIAPLAYER_STATE.ERROR)
        {
            return;
        }
        positionMs = Math.Max(0, durationMs > 0 ? Math.Min(iSeek, durationMs) : iSeek);
        if (state == MEDIAPLAYER_STATE.END && positionMs < durationMs)
        {
            state = MEDIAPLAYER_STATE.PAUSED;
        }
    }

    public MEDIAPLAYER_STATE GetCurrentState()
    {
        return state;
    }

    public int GetDuration()
    {
        return IsOpen() ? durationMs : 0;
    }

    public int GetSeekPosition()
    {
        return IsOpen() ? (int)positionMs : 0;
    }

    public int GetVideoWidth()
    {
        return IsOpen() ? VideoWidth : 0;
    }

    public int GetVideoHeight()
    {
        return IsOpen() ? VideoHeight : 0;
    }

    public Texture2D GetVideoTexture()
    {
        return IsOpen() ? texture : null;
    }

    protected virtual void Update()
    {
        if (loading)
        {
            loading = false;
            Open();
            return;
        }
        if (state != MEDIAPLAYER_STATE.PLAYING)
        {
            return;
        }
        if (!firstFrameShown)
        {
            firstFrameShown = true;
            ShowTexture();
            if (OnVideoFirstFrameReady != null)
            {
                OnVideoFirstFrameReady();
            }
            if (state != MEDIAPLAYER_STATE.PLAYING)
            {
                return;
            }
        }
        positionMs += Time.deltaTime * 1000f;
        if (positionMs >= durationMs)
        {
            positionMs = durationMs;
            state = MEDIAPLAYER_STATE.END;
            if (OnEnd != null)
            {
                OnEnd();
            }
        }
    }

    private void Open()
    {
        if (string.IsNullOrWhiteSpace(m_strFileName))
        {
            state = MEDIAPLAYER_STATE.ERROR;
            if (OnVideoError != null)
            {
                OnVideoError(MEDIAPLAYER_ERROR.MEDIA_ERROR_DECODER_INITIALIZATION_FAILED, MEDIAPLAYER_ERROR.MEDIA_ERROR_EXTRA_Parser);
            }
            return;
        }
        durationMs = DurationOf(m_strFileName);
        positionMs = Math.Min(positionMs, durationMs);
        texture = new Texture2D(VideoWidth, VideoHeight);
        state = MEDIAPLAYER_STATE.READY;
        bool play = playWhenReady;
        playWhenReady = false;
        if (OnReady != null)
        {
            OnReady();
        }
        if (play && state == MEDIAPLAYER_STATE.READY)
        {
            state = MEDIAPLAYER_STATE.PLAYING;
        }
    }

    private void ShowTexture()
    {
        if (m_TargetMaterial == null)
        {
            return;
        }
        foreach (GameObject target in m_TargetMaterial)
        {
            if (target == null)
            {
                continue;
            }
            Renderer renderer = target.GetComponent<Renderer>();
            if (renderer != null && renderer.material != null)
            {
                renderer.material.mainTexture = texture;
            }
        }
    }

    private bool IsOpen()
    {
        return state != MEDIAPLAYER_STATE.NOT_READY && state != MEDIAPLAYER_STATE.ERROR;
    }

    private static int DurationOf(string url)
    {
        int query = url.IndexOf('?');
        if (query >= 0)
        {
            foreach (string pair in url.Substring(query + 1).Split('&'))
            {
                int ms;
                if (pair.StartsWith("duration=", StringComparison.Ordinal)
                    && int.TryParse(pair.Substring("duration=".Length), out ms) && ms > 0)
                {
                    return ms;
                }
            }
        }
        return DefaultDurationMs;
    }
}
