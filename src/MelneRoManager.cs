/*
 * Turns a rig with a Head child holding Left Eye and Right Eye cameras into a stereo VR view
 * driven by the platform plugin. Awake checks the plugin and both cameras, and disables the
 * component if any is missing. Start then initializes the plugin, attaches MelneRoEye components,
 * resumes rendering, starts the DrawFrame loop and finally checks for the USB device. Each Update
 * writes the predicted head rotation and stores the view number that the end-of-frame loop sends
 * back with both eye textures. Pausing stops that loop and resuming restarts it, while OnDestroy
 * picks a shutdown path from the quit and keep-VR flags.
 */
using UnityEngine;
using System.Collections ;

/// <summary>
/// MelneRo manager.
/// </summary>
public class MelneRoManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last manager to wake wins. MelneRoPluginWin.Initialize reads it from
    /// Start, so it must be assigned before any Start runs.
    /// </summary>
    public static MelneRoManager _Instance { get; private set; }
    /// <summary>
    /// One cached instance is yielded on every DrawFrame iteration, so the loop allocates nothing
    /// per frame.
    /// </summary>
    private static WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public Camera leftCamera { get; private set;}
    public Camera rightCamera { get; private set;}
    public Transform head { get; private set;}

	[Tooltip("是否开启HDR模式")]
	[SerializeField]
    private bool hdr = false;
    private int frameCount = 0;
    private bool initialized;
    private MelneRoPlugin plugin;
    /// <summary>
    /// Static view number filled through a ref argument by GetPredictedPose during Update and
    /// passed to plugin.DrawFrame, so each submitted frame carries the number returned with the
    /// latest pose.
    /// </summary>
    private static int nCurrentViewNum = 0;
    private bool quit;
    [Tooltip("设置画面的DepthBuffer(深度缓冲)")]
    [SerializeField]
    private enRenderTextureDepth renderTextureDepth = enRenderTextureDepth.E_DEPTH_24;
    [Tooltip("设置画面的抗锯齿等级")]
    [SerializeField]
	private enRenderTextureAntiAliasing renderTextureAntiAliasing = enRenderTextureAntiAliasing.E_AntiAliasing2;
    [Tooltip("设置cpu使用级别，Level_Minimum - Level_Medium - Level_Maximum")]
    [SerializeField]
    private enPerfLevel cpuLevel = enPerfLevel.PerfLevel_Medium;
    [Tooltip("设置gpu使用级别，Level_Minimum - Level_Medium - Level_Maximum")]
    [SerializeField]
    private enPerfLevel gpuLevel = enPerfLevel.PerfLevel_Medium;

    /// <summary>
    /// Eye separation in local units; each eye sits half of it on either side of the head's x, so
    /// 0.064 gives offsets of -0.032 and +0.032.
    /// </summary>
    private float ipd = 0.064f;
    private MelneRoEye[] eyes = new MelneRoEye[2];

	/// <summary>
    ///  头部控制锁
	/// </summary>
     [System.NonSerialized]
    public bool headTrackEnable = true;

    void Awake()
    {
        _Instance = this;
        // Unity sends no Start or Update calls to a disabled MonoBehaviour, so a failed check
        // stops all later use of the plugin and cameras.
        if (!ValidateReferencedComponents())
        {
            enabled = false;
            return;
        }
    }

    private bool ValidateReferencedComponents()
    {
        plugin = MelneRoPlugin.Instance;

        if(plugin == null)
        {
            Debug.LogError("MelneRo Plugin failed to load. Disabling...");
            return false;
        }

        head = transform.Find("Head");
        if(head == null)
        {
            Debug.LogError("Required head gameobject not found! Disabling...");
            return false;
        }

        // Both paths are looked up under the Head transform found above, not under this object.
        leftCamera = head.Find("MainCamera/Left Eye").GetComponent<Camera>();
        rightCamera = head.Find("MainCamera/Right Eye").GetComponent<Camera>();

        if(leftCamera == null || rightCamera == null)
        {
            Debug.LogError("Required eye components are missing! Disabling...");
            return false;
        }
        return true;
    }

    private void AddNeededComponents()
    {
        eyes[0] = leftCamera.gameObject.AddComponent<MelneRoEye>();
        eyes[0].eyeSide = MelneRoEye.EEyeSide.EyeLeft;

        eyes[1] = rightCamera.gameObject.AddComponent<MelneRoEye>();
        eyes[1].eyeSide = MelneRoEye.EEyeSide.EyeRight;
    }
    
    public void QuitToLuancher()
    {
        // Setting the flag before quitting makes OnApplicationPause skip the plugin pause. It also
        // sends OnDestroy down the branch that starts the launcher app and then calls Shutdown.
        MelneRoPluginAndroid.isKeepVrMode = true;
        Application.Quit();
    }

    /// <summary>
    /// Initialize must run first: it creates the eyes whose TextureIds DrawFrame reads, and it sets
    /// the config that HasMelneRoUsbDevice logs. The USB check waits until the first frame has
    /// ended.
    /// </summary>
    private IEnumerator Start()
    {
        Initialize();

        plugin.Resume();

        StartCoroutine(DrawFrame());

        // The USB check runs only after the first frame has ended, once the draw loop has already
        // been started.
        yield return new WaitForEndOfFrame();

        //判断是否插入USB线
        bool bConnectState = plugin.HasMelneRoUsbDevice();
        if (!bConnectState)
        {
            Debug.Log("VRS Quit: MelneRo Usb Device not Connected!");
            Application.Quit();
        }
    }

    private void Initialize()
    {
        plugin.Initialize();

        plugin.SetPerformanceLevels((int)cpuLevel, (int)gpuLevel);
        InitializeEyes();

        initialized = true;
    }

    private void InitializeEyes()
    {
        eyes[0] = leftCamera.gameObject.AddComponent<MelneRoEye>();
        eyes[0].eyeSide = MelneRoEye.EEyeSide.EyeLeft;

        eyes[1] = rightCamera.gameObject.AddComponent<MelneRoEye>();
        eyes[1].eyeSide = MelneRoEye.EEyeSide.EyeRight;

        leftCamera.hdr = hdr;
        rightCamera.hdr = hdr;

        // With HDR on, any anti-aliasing level above 1 is overwritten to 1 before the eye settings
        // below read it, so the inspector value is ignored for this run.
        if (hdr && renderTextureAntiAliasing != enRenderTextureAntiAliasing.E_AntiAliasing1)
        {
            Debug.LogWarning("Antialiasing not support when HDR is enabled. Disabling antiAliasing...");
            renderTextureAntiAliasing = enRenderTextureAntiAliasing.E_AntiAliasing1;
        }

        MelneRoPlugin.DeviceInfo Info = plugin.GetDeviceInfo();
        Vector3 eyelocalpos = head.transform.localPosition;
        foreach(MelneRoEye eye in eyes)
        {
            // Example: a head local x of 0.1 and an ipd of 0.064 give a left eye x of 0.068 and a
            // right eye x of 0.132; y and z are copied from the head's local position.
            eyelocalpos.x = (eye.eyeSide == MelneRoEye.EEyeSide.EyeLeft ? -0.5f : 0.5f) * ipd + head.transform.localPosition.x;
            eye.transform.localPosition = eyelocalpos;

            eye.format = hdr ? RenderTextureFormat.DefaultHDR : RenderTextureFormat.Default;
            // Per-eye texture size comes from the plugin; the Windows implementation reports half
            // the screen width, so a 1920x1080 window gives 960x1080 per eye.
            eye.textureSize = new Vector2(Info.targetEyeWidthPixels, Info.targetEyeHeightPixels);
            eye.depth = (int)renderTextureDepth;
            eye.antiAliasing = (int)renderTextureAntiAliasing;

            // Each eye reports its side and texture id through this callback, which forwards both
            // to plugin.EndEyeFrame.
            eye.OnPostRenderListener = OnPostRenderListener;
        }
    }

    private void OnPostRenderListener(int eyeSide, int textureId)
    {
        plugin.EndEyeFrame(eyeSide, textureId);
    }

    private void OnApplicationPause(bool pause)
    {
        // Pause events that arrive before Initialize has run are ignored, so the plugin never gets
        // Pause or Resume before it is set up.
        if (!initialized)
        {
            return;
        }

        // While keep-VR mode is set, pausing neither stops the draw loop nor pauses the plugin.
        if (MelneRoPluginAndroid.isKeepVrMode)
        {
            return;
        }

        if (pause)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }
    }

    private void OnPause()
    {
        // Stopping all coroutines ends the DrawFrame loop; OnResume starts a new one.
        StopAllCoroutines();
        plugin.Pause();
    }

    private void OnResume()
    {
        plugin.Resume();
		StartCoroutine(DrawFrame());
    }

    void Update()
    {
        if (headTrackEnable)
        {
            // When tracking is off, the head keeps its last rotation and nCurrentViewNum keeps its
            // last value.
            head.transform.localRotation = plugin.GetPredictedPose(ref nCurrentViewNum);
        }
    }

    private IEnumerator DrawFrame()
    {
        while(true)
        {
            // Waiting for end of frame lets both eye cameras finish rendering before the frame is
            // submitted.
            yield return waitForEndOfFrame;

            plugin.DrawFrame(frameCount, eyes[0].TextureId, eyes[1].TextureId, nCurrentViewNum);
            // Counts submitted frames from 0 and is never reset, not even across pause and resume.
            frameCount++;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();

        foreach(MelneRoEye eye in eyes)
        {
            Destroy(eye);
        }

        // Quitting in keep-VR mode starts the launcher app and then calls Shutdown. Quitting
        // otherwise calls Quit. Destruction without quitting, such as a scene unload, only calls
        // Shutdown.
        if(quit){
            if (MelneRoPluginAndroid.isKeepVrMode)
            {
                MelneRoPlugin.Instance.StartApp1("com.melnero.vivovrhome", "com.unity3d.player.UnityPlayerActivity");
                plugin.Shutdown();
            }
            else
            { 
                plugin.Quit();
            }
        }
        else
        {
            plugin.Shutdown();
        }
        
    }

    private void OnApplicationQuit()
    {
        // Unity calls OnApplicationQuit before destroying objects, so OnDestroy sees this flag
        // during application shutdown.
        quit = true;
    }
    /// <summary>
    /// Values are depth-buffer bit counts, passed as ints to each eye's depth.
    /// </summary>
    public enum enRenderTextureDepth
    {
        E_DEPTH_16 = 16,
		E_DEPTH_24 = 24
    }
   
	/// <summary>
	/// Values are sample counts passed to each eye; 1 means no anti-aliasing.
	/// </summary>
	public enum enRenderTextureAntiAliasing
	{
		E_AntiAliasing1 = 1,
		E_AntiAliasing2 = 2,
		E_AntiAliasing4 = 4,
		E_AntiAliasing8 = 8,
	} 
    /// <summary>
    /// Values 1 to 3 are sent as ints to SetPerformanceLevels. They run the opposite way from
    /// MelneRoPlugin.PerfLevel, where 1 is maximum.
    /// </summary>
    public enum enPerfLevel
    {
        PerfLevel_Minimum = 1,
        PerfLevel_Medium = 2,
        PerfLevel_Maximum = 3
    }
}
