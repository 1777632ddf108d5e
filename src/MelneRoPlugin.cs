/*
 * Hides the platform VR back end behind one abstract API. The lazy Instance property builds the
 * Android implementation on a device, and the Windows one in the editor or on any other platform.
 * Base virtual members are no-ops or return fixed values (-1, null, identity, true), so callers
 * can use them on any platform. The Android class forwards calls to the native library through
 * P/Invoke, and splits render-thread work into a data call followed by GL.IssuePluginEvent with
 * the matching event number. The Windows class builds head rotation from the mouse and derives
 * device info from the screen size; both Initialize overrides create the shared sdkConfig.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using System.IO;

/// <summary>
/// VRSeen视角面板部分
/// </summary>
public abstract class MelneRoPlugin
{
    /// <summary>
    /// Created on the first access to Instance and kept after that; nothing here resets it.
    /// </summary>
    private static MelneRoPlugin instance;

    /// <summary>
    /// Assigned only by an implementation's Initialize. HasMelneRoUsbDevice reads publishType from
    /// it, so it must not be called before Initialize.
    /// </summary>
    protected static SDKConfig sdkConfig;

    public abstract DeviceInfo GetDeviceInfo();

    protected MelneRoPlugin() { }
    
    public static MelneRoPlugin Instance
    {
        get
        {
            if (instance == null)
            {
                // The editor check comes first, so even with an Android build target the editor
                // gets the Windows implementation and never reaches MelneRoPluginAndroid.Create.
                if (!UnityEngine.Application.isEditor && UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    instance = MelneRoPluginAndroid.Create();
                }
                else
                { 
                    instance = MelneRoPluginWin.Create();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// 手机是否检测到高通芯片
    /// </summary>
    public static  bool IsQualcommOn()
    {
        // Always false here, so HasMelneRoUsbDevice always goes on to the publish type check.
        return false;
    }
    // 初始化VR相关代码
    public virtual void Initialize() { }
    
    public virtual void Destroy() { }

    public virtual void Resume() { }


    public virtual void Pause(){}


    public virtual void EndEyeFrame(int eyeSide, int eyeTextureId) { }

    public virtual void DrawFrame(int frameIndex, int leftEyeTextureId, int rightTextureId, int nViewNum) { }

    public virtual Quaternion GetPredictedPose(ref int nViewNum) { return Quaternion.identity; }

    public virtual void SetPerformanceLevels(int cpuPerfLevel, int gpuPerfLevel) { }

    public virtual void Shutdown()
    {
  
    }

    /// <summary>
    /// 结束掉VRS的主页面activity
    /// </summary>
    public virtual void EndVRHome() { }

    /// <summary>
    /// 结束掉VR显示，并返回到VRS主页面
    /// </summary>
    public virtual void Quit()
    {
       
    }

    /// <summary>
    /// vr眼睛是否使用usb方式连接手机
    /// </summary>
    public virtual bool HasMelneRoUsbDevice()
    {
        // The default reports a device present, so platforms without a check never hit the quit in
        // MelneRoManager.Start.
        return true;
    }

    /// <summary>
    /// -1 means the platform reports no volume; the Android override returns the native value
    /// instead.
    /// </summary>
    public virtual int GetCurrentVolume()
    {
        return -1;
    }

    public virtual int GetMaxVolume()
    {
        return -1;
    }

    public virtual void SetCurrentVolume(int curVolume)
    {
       
    }

    /// <summary>
    /// 启动指定Activity
    /// </summary>
    public virtual void StartActivity(string activityName, string strParams)
    {
    }
    /// <summary>
    /// 启动指定App
    /// </summary>
    public virtual void StartApp(string packageName)
    {
    }
    public virtual void StartApp1(string packageName, string activityName)
    {
    }
    /// <summary>
    /// 设置屏幕亮度(范围[0,255])
    /// </summary>
    public virtual void SetScreenBrightness(int brightness)
    {
    }
    /// <summary>
    /// 获取当前屏幕亮度
    /// </summary>
    public virtual int GetScreenBrightness()
    {
        // -1 means the platform reports no brightness.
        return -1;
    }
    public virtual void Recenter()
    {
  
    }
    /// <summary>
    /// 获取当前vr进程的包名
    /// </summary>
    public virtual string GetPackageName()
    {
        // null from the base members means the platform has no answer; only the Android overrides
        // query native code.
        return null;
    }
    /// <summary>
    /// 利用MIUI自带安装器安装Uri指向的APK
    /// </summary>
    public virtual void InstallAPK(string uri)
    {
    }

    /// <summary>
    /// 返回指定包名所对应的App是否已安装
    /// </summary>
    public virtual string PackageIsInstalled(string packageName)
    {
        return null;
    }

    public virtual string GetNetworkType()
    {
        return null;
    }

    public virtual void PauseVRSSensor() {}

    public virtual void ResumeVRSSennsor() { }


    public enum PerfLevel
    {
        E_PerfMaximum = 1,
        E_PerfNormal = 2,
        E_PerfMinimum = 3
    }

    /// <summary>
    /// Display size and per-eye render size in pixels, refresh rate in hertz, and field of view in
    /// radians; MelneRoManager sizes the eye textures from targetEyeWidthPixels and
    /// targetEyeHeightPixels.
    /// </summary>
    public struct DeviceInfo
    {
        public int displayWidthPixels;
        public int displayHeightPixels;
        public float displayRefreshRateHz;
        public int targetEyeWidthPixels;
        public int targetEyeHeightPixels;
        public float targetFovXRad;
        public float targetFovYRad;
    };
}

public class MelneRoPluginAndroid : MelneRoPlugin
{

    /// <summary>
    /// Library name shared by every DllImport below; on Android the runtime loads it as
    /// libmelnero.so.
    /// </summary>
    private const string LibVRS = "melnero";

    /// <summary>
    /// Static and shared: Resume clears it, MelneRoManager.QuitToLuancher sets it, and Pause plus
    /// the manager's pause and destroy handlers read it.
    /// </summary>
    public static bool isKeepVrMode;



    /// <summary>
    /// Current Unity activity; Initialize sets it, and Destroy disposes of it and clears it.
    /// </summary>
    protected AndroidJavaObject androidActivity;

    /// <summary>
    /// Returns the native callback that GL.IssuePluginEvent invokes on the render thread with an
    /// event number.
    /// </summary>
    [DllImport(LibVRS)]
    private static extern System.IntPtr GetRenderEventFunc();

    [DllImport(LibVRS)]
    private static extern void VRS_SetInitVariables(System.IntPtr activity, System.IntPtr vrActivityClass);

    [DllImport(LibVRS)]
    private static extern void VRS_ShutdownRenderThread(bool isLeaveVrMode);

    [DllImport(LibVRS)]
    private static extern void VRS_DrawFrameEventData(int frameIndex, int leftEyeTextureId, int rightEyeTextureId, int nViewNum);

    [DllImport(LibVRS)]
    private static extern void VRS_EndEyeFrameEventData(int eyeSide, int eyeTextureId);

    [DllImport(LibVRS)]
    private static extern void VRS_GetPredictedPose(
        ref float x,
        ref float y,
        ref float z,
        ref float w,
        ref int nViewNum);

    [DllImport(LibVRS)]
    private static extern void VRS_GetDeviceInfo(
        ref int displayWidthPixels,
        ref int displayHeightPixels,
        ref float displayRefreshRateHz,
        ref int targetEyeWidthPixels,
        ref int targetEyeHeightPixels,
        ref float targetFovXRad,
        ref float targetFovYRad);

    // 修改CPU，GPU频率
    [DllImport(LibVRS)]
    private static extern void VRS_SetPerformanceLevels(int cpuPerfLevel, int gpuPerfLevel);

    [DllImport(LibVRS)]
    private static extern bool VRS_HasMelneRoUsbDevice();

    [DllImport(LibVRS)]
    private static extern int VRS_GetVolume();

    [DllImport(LibVRS)]
    private static extern int VRS_GetMaxVolume();

    [DllImport(LibVRS)]
    private static extern void VRS_SetCurrentVolume(int curVolume);

    [DllImport(LibVRS)]
    private static extern void VRS_StartActivity(string activityName, string strParams);

    [DllImport(LibVRS)]
    private static extern void VRS_StartApp(string packageName);

    [DllImport(LibVRS)]
    private static extern void VRS_StartApp1(string packageName, string activityName);

    [DllImport(LibVRS)]
    private static extern void VRS_SetScreenBrightness(int brightness);

    [DllImport(LibVRS)]
    private static extern int VRS_GetScreenBrightness();

    [DllImport(LibVRS)]
    private static extern string VRS_GetPackageName();

    [DllImport(LibVRS)]
    private static extern void VRS_InstallAPK(string uri);

    [DllImport(LibVRS)]
    private static extern string VRS_PackageIsInstalled(string packageName);

    [DllImport(LibVRS)]
    private static extern string VRS_GetNetworkType();

    [DllImport(LibVRS)]
    private static extern bool VRS_ResetSensorOrientation();

    [DllImport(LibVRS)]
    private static extern void VRS_PauseVRSSensor();

    [DllImport(LibVRS)]
    private static extern void VRS_ResumeVRSSensor();

    private MelneRoPluginAndroid()
    {
    }

    /// <summary>
    /// The implicit values 0 to 7 are the event numbers sent to the native callback, so inserting
    /// or reordering members changes what the native side receives.
    /// </summary>
    private enum RenderEventType
    {
        InitializeEvent,
        BeginVrEvent,
        EndVrEvent,
        EndEyeEvent,
        DrawFrameEvent,
        ShutdownRenderEvent,
        QuitEvent,
        EndVrEventHome
    };

    /// <summary>
    /// Logs and throws InvalidOperationException when run in the editor; Instance calls this only
    /// outside the editor.
    /// </summary>
    public static MelneRoPluginAndroid Create()
    {
        if (Application.isEditor)
        {
            Debug.LogError("MelneRoPlugin not supported in unity editor!");
            throw new InvalidOperationException();
        }

        return new MelneRoPluginAndroid();
    }

    private void IssueEvent(RenderEventType e)
    {
        // GL.IssuePluginEvent queues the callback on the render thread, so the native work runs in
        // order with the render commands instead of right away.
        GL.IssuePluginEvent(GetRenderEventFunc(), (int)e);
    }
    // used for Android JNI
    private static AndroidJavaClass javaVrActivityClass = null;
    
    /// <summary>
    /// The raw JNI pointers for the activity and the VrLib class go to native code first. The
    /// initialize event is queued next, then the sensor is recentered, and last the shared
    /// sdkConfig is created.
    /// </summary>
    public override void Initialize()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        androidActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        javaVrActivityClass = new AndroidJavaClass("com.melnero.VrLib");
        VRS_SetInitVariables(androidActivity.GetRawObject(), javaVrActivityClass.GetRawClass());

        IssueEvent(RenderEventType.InitializeEvent);

        this.Recenter();
        MelneRoPlugin.sdkConfig = new SDKConfig();
    }


    public override void Destroy()
    {
        if (androidActivity != null)
        {
            androidActivity.Dispose();
            androidActivity = null;
        }
    }

    public override void Resume()
    {
        // Clearing the flag here means a later Pause issues the plain EndVrEvent unless
        // QuitToLuancher sets the flag again.
        isKeepVrMode = false;
        IssueEvent(RenderEventType.BeginVrEvent);
    }

    public override void Pause()
    {
        if (isKeepVrMode)
        {
            IssueEvent(RenderEventType.EndVrEventHome);
        }
        else
        {
            IssueEvent(RenderEventType.EndVrEvent);
        }

    }
    public override void EndEyeFrame(int eyeSide, int eyeTextureId)
    {
        // The eye data is handed to native code on the calling thread, then the event lets the
        // render thread act on it; DrawFrame follows the same data-then-event order.
        VRS_EndEyeFrameEventData(eyeSide, eyeTextureId);
        IssueEvent(RenderEventType.EndEyeEvent);
    }

    public override Quaternion GetPredictedPose(ref int nViewNum)
    {
        Quaternion pose = Quaternion.identity;
        // The view number goes through a local and reaches the caller's ref argument only after
        // the native call returns.
        int viewNum = 0;
        VRS_GetPredictedPose(ref pose.x, ref pose.y, ref pose.z, ref pose.w, ref viewNum);
        nViewNum = viewNum;
        // Negating x and y reverses the rotation about those two axes and keeps z; a native (0.1,
        // 0.2, 0.3, 0.927) becomes (-0.1, -0.2, 0.3, 0.927).
        pose.x = -pose.x;
        pose.y = -pose.y;
        return pose;
    }

    public override DeviceInfo GetDeviceInfo()
    {
        DeviceInfo Info = new DeviceInfo();

        // The native call writes each field of the zero-initialized struct in place through ref.
        VRS_GetDeviceInfo(
            ref Info.displayWidthPixels,
            ref Info.displayHeightPixels,
            ref Info.displayRefreshRateHz,
            ref Info.targetEyeWidthPixels,
            ref Info.targetEyeHeightPixels,
            ref Info.targetFovXRad,
            ref Info.targetFovYRad);
        return Info;
    }

    public override void SetPerformanceLevels(int cpuPerfLevel, int gpuPerfLevel)
    {
        VRS_SetPerformanceLevels(cpuPerfLevel, gpuPerfLevel);
    }

    public override void DrawFrame(int frameIndex, int leftEyeTextureId, int rightTextureId, int nViewNum)
    {
        VRS_DrawFrameEventData(frameIndex, leftEyeTextureId, rightTextureId, nViewNum);
        IssueEvent(RenderEventType.DrawFrameEvent);
    }
    public override void Shutdown()
    {
        // Passes false for isLeaveVrMode; Quit makes the same native call with true.
        VRS_ShutdownRenderThread(false);
    }

    public override void EndVRHome()
    {
        IssueEvent(RenderEventType.EndVrEventHome);
    }

    public override void Quit()
    {
        VRS_ShutdownRenderThread(true);
    }

    public override bool HasMelneRoUsbDevice()
    {
        Debug.Log("MelneRoSDKConfig PublishType: " + sdkConfig.publishType);

        if ( IsQualcommOn() )
        {
            // 屏蔽USB是高通芯片
            return true;
        }

        // Only the Debug publish type skips the native check; SelfTest and every other type query
        // the USB device.
        if (sdkConfig.publishType == PublishType.Debug)
        {
            return true;
        }
        else if (sdkConfig.publishType == PublishType.SelfTest)
        {
            // 考虑usb连接状态
            return VRS_HasMelneRoUsbDevice();
        }
        else
        {
            return VRS_HasMelneRoUsbDevice();
        }

    }

    public override int GetCurrentVolume()
    {
        return VRS_GetVolume();
    }

    public override int GetMaxVolume()
    {
        return VRS_GetMaxVolume();
    }

    public override void SetCurrentVolume(int curVolume)
    {
        VRS_SetCurrentVolume(curVolume);
    }

// 启动指定Activity
    public override void StartActivity(string activityName, string strParams)
    {
        VRS_StartActivity(activityName, strParams);
    }
    // 启动指定App
    public override void StartApp(string packageName)
    {
        VRS_StartApp(packageName);
    }
    public override void StartApp1(string packageName, string activityName)
    {
        VRS_StartApp1(packageName, activityName);
    }

    // 设置屏幕亮度(范围[0,255])
    public override void SetScreenBrightness(int brightness)
    {
        VRS_SetScreenBrightness(brightness);
    }
    // 获取当前屏幕亮度
    public override int GetScreenBrightness()
    {
        return VRS_GetScreenBrightness();
    }
    // 获取当前vr进程的包名
    public override string GetPackageName()
    {
        return VRS_GetPackageName();
    }

    public override void Recenter()
    {
        // The native call returns a bool, which is discarded here.
        VRS_ResetSensorOrientation();
    }
    // 利用MIUI自带安装器安装Uri指向的APK
    public override void InstallAPK(string uri)
    {
        VRS_InstallAPK(uri);
    }
    // 返回指定包名所对应的App是否已安装
    public override string PackageIsInstalled(string packageName)
    {
        return VRS_PackageIsInstalled(packageName);
    }

    public override string GetNetworkType()
    {
        return VRS_GetNetworkType();
    }
    public override void PauseVRSSensor()
    {
        VRS_PauseVRSSensor();
    }
    public override void ResumeVRSSennsor()
    {
        VRS_ResumeVRSSensor();
    }
}


/// <summary>
/// Non-Android implementation: it turns mouse input into head rotation, reports screen-based device
/// info, and leaves frame submission empty.
/// </summary>
public class MelneRoPluginWin : MelneRoPlugin
{
    /// <summary>
    /// The manager's own GameObject, taken from MelneRoManager._Instance in Initialize.
    /// </summary>
    private GameObject cameraRig;

    /// <summary>
    /// Added to the rig disabled, culling nothing, clearing to black at depth -1; Shutdown destroys
    /// it.
    /// </summary>
    private Camera camera;

    /// <summary>
    /// Filled on the first Resume from the MelneRoEye components under the rig, which the manager
    /// adds in Initialize before it calls Resume.
    /// </summary>
    private MelneRoEye[] eyes;

    /// <summary>
    /// Yaw in degrees, wrapped into (-180, 180].
    /// </summary>
    private float mouseX = 0;
    /// <summary>
    /// Pitch in degrees, clamped to [-85, 85].
    /// </summary>
    private float mouseY = 0;
    /// <summary>
    /// Roll in degrees, clamped to [-85, 85].
    /// </summary>
    private float mouseZ = 0;

    private MelneRoPluginWin()
    {
    }

    public static MelneRoPluginWin Create()
    {
        return new MelneRoPluginWin();
    }

    public override void Initialize()
    {
        // Reads the manager assigned in MelneRoManager.Awake, so this must run after that Awake.
        cameraRig = MelneRoManager._Instance.gameObject;
        if (cameraRig == null)
        {
            Debug.Log("Gameobject with tag MelneRoCamera not found!");
            return;
        }

        camera = cameraRig.AddComponent<Camera>();
        camera.enabled = false;

        camera.cullingMask = 0;
        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.backgroundColor = Color.black;
        camera.depth = -1;

        MelneRoPlugin.sdkConfig = new SDKConfig();
    }

    public override void Resume()
    {
        if (eyes == null)
        {
            eyes = cameraRig.GetComponentsInChildren<MelneRoEye>();
            if (eyes == null)
            {
                Debug.Log("Gameobject with tag MelneRoCamera not found!");
                return;
            }
        }
    }

    public override Quaternion GetPredictedPose(ref int nViewNum)
    {
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            // Yaw moves 5 degrees per mouse-axis unit and wraps: 178 plus 5 gives 183, which
            // becomes -177.
            mouseX += Input.GetAxis("Mouse X") * 5;

            if (mouseX <= -180f)
            {
                mouseX += 360f;
            }
            else if (mouseX > 180f)
            {
                mouseX -= 360f;
            }

            // Subtracting means moving the mouse up gives a negative x angle, which in Unity tilts
            // the view upward.
            mouseY -= Input.GetAxis("Mouse Y") * 2.4f;
            mouseY = Mathf.Clamp(mouseY, -85f, 85f);
        }
        else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            // Holding Control instead turns horizontal mouse motion into roll, at 5 degrees per
            // unit.
            mouseZ += Input.GetAxis("Mouse X") * 5;
            mouseZ = Mathf.Clamp(mouseZ, -85f, 85f);
        }
        // Euler takes x, y, z, so pitch, yaw and roll map in that order; with no key held, the
        // last angles come back unchanged.
        return Quaternion.Euler(mouseY, mouseX, mouseZ);
    }

    public override DeviceInfo GetDeviceInfo()
    {
        // Each eye gets half the screen width and the full height, with a fixed 60 Hz and a 90
        // degree field of view on both axes, about 1.5708 radians.
        return new DeviceInfo()
        {
            displayWidthPixels = Screen.width,
            displayHeightPixels = Screen.height,
            displayRefreshRateHz = 60,
            targetEyeWidthPixels = Screen.width / 2,
            targetEyeHeightPixels = Screen.height,
            targetFovXRad = (float)(90f * Math.PI / 180f),
            targetFovYRad = (float)(90f * Math.PI / 180f)
        };
    }

    /// <summary>
    /// Empty, so the frame index, texture ids and view number sent by MelneRoManager.DrawFrame have
    /// no effect on this platform.
    /// </summary>
    public override void DrawFrame(int frameIndex, int leftEyeTextureId, int rightTextureId, int nViewNum)
    {

    }

    public override void Shutdown()
    {
        // Unity's bool conversion is false for both null and an already destroyed camera, so a
        // repeated call does nothing.
        if (camera)
        {
            UnityEngine.Object.Destroy(camera);
        }
    }

    public override void Recenter()
    {
        // Resets yaw and roll to 0; pitch keeps its current value.
        mouseX = mouseZ = 0;
    }

    public override bool HasMelneRoUsbDevice()
    {
        // Always reports a device, after logging the publish type.
        Debug.Log("MelneRoSDKConfig PublishType: " + sdkConfig.publishType);

        return true;
    }
}
