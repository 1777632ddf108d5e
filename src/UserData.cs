/*
 * Persists the chosen video drive letter and the thumbnail preference in PlayerPrefs through a
 * singleton component. VideoPath reads the stored letter once, defaulting to "D", and caches it,
 * while SetVideoPath updates both the store and the cache.
 */
using UnityEngine;

public class UserData : SingletonMono<UserData>
{
    private string _videoPath;
    public string VideoPath
    {
        get {
            if(_videoPath == null)
            {
                _videoPath = PlayerPrefs.GetString("VIDEO_PATH","D");
            }
            return _videoPath;
        }
    }
    // Use this for initialization
    void Start () {
	
	}
    public void SetVideoPath(string disk)
    {
        PlayerPrefs.SetString("VIDEO_PATH", disk);
        this._videoPath = disk;
    }

    public bool SHOW_THUMB_IMAGE
    {
        // Stored as 1 or 0; when the key is missing, thumbnails count as shown.
        get
        { return PlayerPrefs.GetInt("SHOW_THUMB_IMAGE", 1) == 1; }

        set
        { PlayerPrefs.SetInt("SHOW_THUMB_IMAGE", value==true?1:0); }
    }
}
