using UnityEngine;

/// <summary>
/// Starts the Umeng analytics session with this build's app key and channel (GlobalConfig), so the
/// events sent through Umeng.Analytics are counted for it.
/// </summary>
public class UmengReport : MonoBehaviour
{
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId(GlobalConfig.UmengKey, GlobalConfig.UmengChannelId);
    }
}
