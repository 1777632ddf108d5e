using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads the background music at the address kept in PlayerPrefs "BGMURL" and hands the clip
/// to the BGM switch panel, which starts it. A failed download, or a build without the BGM panel,
/// leaves the music off.
/// </summary>
public class DownloadFileManager : Singleton<DownloadFileManager>
{
    public void Start()
    {
        string url = PlayerPrefs.GetString("BGMURL");
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        AsyncTask.StartCoroutineEx(Download(url));
    }

    private IEnumerator Download(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("=====BGM download failed: " + www.error);
            yield break;
        }
        AudioClip clip = www.GetAudioClip(false);
        if (BGMSwitchPanel.Instance != null)
        {
            BGMSwitchPanel.Instance.beginPlay(clip);
        }
    }
}
