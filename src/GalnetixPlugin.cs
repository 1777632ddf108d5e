using UnityEngine;

/// <summary>
/// Takes the decoder errors of on-demand videos, which the player cannot recover from by itself,
/// and puts them in the log with the video they happened on.
/// </summary>
public class GalnetixPlugin : Singleton<GalnetixPlugin>
{
    public void sendErrorMsg(int errorCode, string videoId)
    {
        Debug.LogError("GalnetixPlugin sendErrorMsg errorCode:" + errorCode + " videoId:" + videoId);
    }
}
