/// <summary>
/// Reads and sets the Android music stream volume as a fraction from 0 to 1, through Unity's Java
/// bridge to the current activity's audio service. One shared instance, created on first access,
/// fetches the service and the stream's maximum once; both volume methods convert between that
/// fraction and whole volume steps.
/// </summary>
public class GalnetixAudioManager
{
    private UnityEngine.AndroidJavaObject audioManager = null;
    private string AUDIO_SERVICE = "audio";
	
    private int STREAM_MUSIC = 3;
    private int maxVolume;
	
    private static GalnetixAudioManager _instance;
    protected GalnetixAudioManager ()
    {
	    UnityEngine.AndroidJavaClass playerClass = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
        UnityEngine.AndroidJavaObject activity = playerClass.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
        	
        audioManager = activity.Call<UnityEngine.AndroidJavaObject>("getSystemService", AUDIO_SERVICE);
        maxVolume = audioManager.Call<int>("getStreamMaxVolume", STREAM_MUSIC);
        // A zero maximum is only logged, and construction still completes.
        if (maxVolume == 0)
        {
            UnityEngine.Debug.LogError("beltetec GalnetixAudioManager maxVolume 0");
        }
    }
	
    public static GalnetixAudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GalnetixAudioManager();
            }
            return _instance;
        }
    }
	
    public float getCurrentVolume()
    {
        int currentVolume = audioManager.Call<int>("getStreamVolume", STREAM_MUSIC);
        // For example, 7 steps out of a maximum of 15 gives about 0.467.
        float percent = currentVolume*1.0f / maxVolume * 1.0f;
        UnityEngine.Debug.Log ("beltetec GalnetixAudioManager getCurrentVolume " + percent + " | " + currentVolume);
        return percent;
    }
			
    public void setVolume(float volume)
    {
        // Values outside 0 to 1 are logged and leave the volume unchanged.
        if (volume < 0 || volume > 1)
        {
            UnityEngine.Debug.LogError("beltetec GalnetixAudioManager setVolume invalid");
            return;
        }
        // For example, 0.6 with a maximum of 15 gives 9 steps.
        int vol = UnityEngine.Mathf.RoundToInt(volume * maxVolume);
        UnityEngine.Debug.Log ("beltetec GalnetixAudioManager setVolume " + volume + " | " + vol);
        // Flags 0 changes the level without showing the system volume panel.
        audioManager.Call("setStreamVolume", STREAM_MUSIC, vol, 0);
    }	
	
}
