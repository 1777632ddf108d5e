/*
 * Connects a handheld 3DOF controller and a native rendering plugin to Unity. IVRInputHandler owns
 * a Java controller object that Activate creates. UpdateModule is called once per frame: it first
 * polls for a connection, then saves the previous state in lastState and reads native state into
 * idealinputState. Every key, trigger and touchpad query compares those two snapshots.
 * IVRInputMapping folds button, trigger and touchpad edges into one generic click, and
 * UnityPluginSender packs render commands into ints for GL.IssuePluginEvent.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.EventSystems;

namespace IVR
{

public class IVRInputHandler
{
    /// <summary>
    /// The value getState must return before UpdateModule starts reading native controller state.
    /// </summary>
    const int CONNECT_FLAG = 2;
    /// <summary>
    /// Null until Activate runs on the device and again after Deactivate; every method that calls
    /// into Java checks it first and returns or does nothing while it is null.
    /// </summary>
    private static AndroidJavaObject mController = null;
    private const string LIB_NORTAVIOPLUGIN = "NortavioController";

    /// <summary>
    /// Set only by UpdateModule's poll; cleared by OnPause(true) and Deactivate so polling restarts
    /// after a reconnect.
    /// </summary>
    private static bool isConnected = false;
    /// <summary>
    /// Current snapshot filled by Controller_GetState; arrays are preallocated so GetRotation can
    /// index sRotation[0..2] before any native read.
    /// </summary>
    public static ControllerState_3DOF idealinputState = new ControllerState_3DOF
    {
        sRotation = new float[3],
        sAcceleration = new short[3],
        sGyroscope = new short[3],
        wButtons = 0,
        bTrigger = 0,
        sThumbX = 0,
        sThumbY = 0
    };

    /// <summary>
    /// Previous frame's snapshot; edge queries report a change only where it differs from
    /// idealinputState.
    /// </summary>
    public static ControllerState_3DOF lastState = new ControllerState_3DOF
    {
        sRotation = new float[3],
        sAcceleration = new short[3],
        sGyroscope = new short[3],
        wButtons = 0,
        bTrigger = 0,
        sThumbX = 0,
        sThumbY = 0
    };

    [DllImport(LIB_NORTAVIOPLUGIN, EntryPoint = "Controller_GetState")]
    private static extern void Controller_GetState(ref ControllerState_3DOF dst);

    public static void Activate()
    {
        // GetHMDType falls back to this type when the native query throws, so a missing platform
        // library does not stop activation at this check.
        if (UnityPluginSender.GetHMDType() != hmdType_t.HMD_SAMSUNG_7420_P3)
        {
            return;
        }        

        // Off-device runs never create the Java controller, so mController stays null and
        // UpdateModule returns at once.
        if (IVRManager.Instance.IsRunDevice)
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // The controller is built with the current Unity activity, fetched from
            // UnityPlayer.currentActivity.
            mController = new AndroidJavaObject("com.nortavio.controller.ControllerDevice", jo);
            mController.Interface_javaobjcall("autoconnect");
            IVRInput.UseHandler = true;
        }
    }

    public static void OnPause(bool pause)
    {
        if (mController == null)
        {
            return;
        }
        // Pausing drops the connection and clears isConnected, so after resume UpdateModule polls
        // getState again before reading any state.
        if (pause)
        {
            mController.Interface_javaobjcall("disconnect");
            isConnected = false;
        }
        else
        {
            mController.Interface_javaobjcall("autoconnect");
        }
    }

    public static void Deactivate()
    {
        if (IVRManager.Instance.IsRunDevice && mController != null)
        {
            mController.Interface_javaobjcall("disconnect");
            mController = null;
            isConnected = false;
        }        
        IVRInput.UseHandler = false;
    }

    public static void UpdateModule()
    {
        if (mController == null)
        {
            return;
        }
        // Saved before the new read so lastState holds what idealinputState held on the previous
        // call; while disconnected no read happens, so both match and every edge query returns
        // false.
        lastState = idealinputState;
        if (isConnected)
        {
            Controller_GetState(ref idealinputState);
        }
        else
        {
            // Detection and reading happen on separate calls: the call that sees getState equal
            // CONNECT_FLAG reads nothing, and reading starts on the next call.
            isConnected = (mController.Interface_javaobjcall<int>("getState") == CONNECT_FLAG);
        }
    }

    public static bool IsConnected()
    {
        return isConnected;
    }

    public static bool GetKeyDown(ControllerButton kCode)
    {
        return GetKeyDown((short)kCode);
    }

    public static bool GetKeyDown(int iCode)
    {
        // Down edge, e.g. iCode 0x04 with lastState.wButtons 0x01 and idealinputState.wButtons
        // 0x05: the bit was clear and is now set, so this returns true until the next
        // UpdateModule.
        return ((lastState.wButtons & iCode) == 0) && ((idealinputState.wButtons & iCode) != 0);
    }

    public static bool GetKeyUp(ControllerButton kCode)
    {
        return GetKeyUp((short)kCode);
    }

    public static bool GetKeyUp(int iCode)
    {
        // Up edge, the mirror of GetKeyDown: the bit is set in lastState and clear now.
        return ((lastState.wButtons & iCode) != 0) && ((idealinputState.wButtons & iCode) == 0);
    }

    public static bool GetKey(ControllerButton kCode)
    {
        return GetKey((short)kCode);
    }

    public static bool GetKey(int iCode)
    {
        return (idealinputState.wButtons & iCode) != 0;
    }

    public static float GetTrigger()
    {
        return idealinputState.bTrigger;
    }

    public static bool GetTriggerDown()
    {
        // Edge on the trigger value being exactly 255; every value below 255 counts as not pressed
        // for both down and up.
        return (lastState.bTrigger != 255) && (idealinputState.bTrigger == 255);
    }

    public static bool GetTriggerUp()
    {
        return (lastState.bTrigger == 255) && (idealinputState.bTrigger != 255);
    }

    public static Vector2 GetPosition()
    {
        // On the release frame the current thumb values are zero, so the last touched position is
        // returned instead; e.g. last (120, 40), now (0, 0) gives (120, 40).
        if (GetTouchpadUp())
        {
            return new Vector2(lastState.sThumbX, lastState.sThumbY);
        }

        return new Vector2(idealinputState.sThumbX, idealinputState.sThumbY);
    }

    public static bool GetTouchpadDown()
    {
        // Touch is inferred from the sum of X and Y: a zero sum counts as untouched, a positive
        // sum as touched.
        return ((lastState.sThumbX + lastState.sThumbY) == 0) && ((idealinputState.sThumbX+ idealinputState.sThumbY) > 0);
    }

    public static bool GetTouchpadUp()
    {
        return ((lastState.sThumbX + lastState.sThumbY) > 0) && ((idealinputState.sThumbX + idealinputState.sThumbY) == 0);
    }

    public static Vector3 GetRotation()
    {
        // The first two components are swapped: sRotation {a, b, c} becomes (b, a, c).
        return new Vector3(idealinputState.sRotation[1], idealinputState.sRotation[0], idealinputState.sRotation[2]);
    }

    public static void SendVibrateCmd(int type)
    {
        if (null != mController)
        {
            mController.Interface_javaobjcall("sendVibrateCmd", type);
        }
    }
}

/// <summary>
/// Maps controller inputs onto one generic click and position; the configured button always counts,
/// while trigger and touchpad take part only when their static flags are true.
/// </summary>
public class IVRInputMapping
{
    //Touchpad
    public static bool HandlerTouchPad2CommonTP = false;
    //HomeButton
    //macth android libary
    public static ControllerButton HandlerButton2CommonClick = ControllerButton.kNortavio_BtnA;
    public static ControllerButton HandlerButton2CommonHomeBtn = ControllerButton.kNortavio_BtnHome;
    public static bool HandlerTrigger2CommonClick = false;

    public static Vector2 GetPosition()
    {
        if (HandlerTouchPad2CommonTP)
        {
            return IVRInputHandler.GetPosition();
        }
        return Vector2.zero;
    }

    public static bool IsHomeButtonDown()
    {
        return IVRInputHandler.GetKeyDown(HandlerButton2CommonHomeBtn);
    }

    public static bool GetKeyDown()
    {
        bool isDown = IVRInputHandler.GetKeyDown(HandlerButton2CommonClick);
        // Later sources are checked only while nothing has fired yet, so the result is true if any
        // enabled source has a down edge this frame.
        if (HandlerTrigger2CommonClick && !isDown)
        {
            isDown |= IVRInputHandler.GetTriggerDown();
        }

        if (HandlerTouchPad2CommonTP && !isDown)
        {
            isDown |= IVRInputHandler.GetTouchpadDown();
        }

        return isDown;
    }

    public static bool GetKeyUp()
    {
        // Same order as GetKeyDown but with up edges; isDown here means a release was seen.
        bool isDown = IVRInputHandler.GetKeyUp(HandlerButton2CommonClick);
        if (HandlerTrigger2CommonClick && !isDown)
        {
            isDown |= IVRInputHandler.GetTriggerUp();
        }

        if (HandlerTouchPad2CommonTP && !isDown)
        {
            isDown |= IVRInputHandler.GetTouchpadUp();
        }

        return isDown;
    }
}


internal static class IVRToolUtil
{
    public static Vector3 GetRectTransformNormal(RectTransform rectTransform)
    {
        // Unity fills world corners as bottom-left, top-left, top-right, bottom-right, so a runs
        // along the bottom edge and b up the left edge from corner 0.
        Vector3[] v = new Vector3[4];
        rectTransform.GetWorldCorners(v);
        Vector3 a = v[3] - v[0];
        Vector3 b = v[1] - v[0];
        rectTransform.GetWorldCorners(v);
        // The cross product of the two edges is perpendicular to the rectangle; swapping b and a
        // would flip its direction.
        return Vector3.Cross(b, a).normalized;
    }

    public static bool IsPointerMoving(PointerEventData pointerEvent)
    {
        // Ray pointer events always count as moving, so UseMouse returns true for them on every
        // call.
        if (pointerEvent is IVRRayPointerEventData)
        {
            return true;
        }
        return pointerEvent.IsPointerMoving();
    }

    public static bool UseMouse(bool pressed, bool released, PointerEventData pointerData)
    {
        if (pressed || released || IsPointerMoving(pointerData) || pointerData.IsScrolling())
            return true;
        return false;
    }
}


public class IVRContext
{
    public static readonly VersionContext version = new VersionContext() { Max = 1, Middle = 3, Min = 1 };
    public static string getVersion()
    {
        // Joins the three parts with dots, giving "1.3.1" for the values above.
        return version.Max + "." + version.Middle + "." + version.Min;
    }
}

public class UnityPluginSender
{
    #region IVRApp Rendering Control

    private static UnityPluginSender minstance = null;
    private const string LibIVR = "nortavioPlugin";
    /// <summary>
    /// Data events set bit 31, bit 30 picks the low or high payload half, bits 25 to 29 carry the
    /// event type, and the low 16 bits carry that half.
    /// </summary>
    private const uint IS_DATA_FLAG = 0x80000000; //IS_DATA_FLAG_SHIFT 31
    private const uint DATA_POS_MASK = 0x40000000;       //DATA_POS_SHIFT  30
    private const int DATA_POS_SHIFT = 30;
    private const uint EVENT_TYPE_MASK = 0x3e000000;   //EVENT_TYPE_SHIFT 25
    private const int EVENT_TYPE_SHIFT = 25;
    private const uint PAYLOAD_MASK = 0x0000ffff;      // PAYLOAD_SHIFT 16
    private const int PAYLOAD_SHIFT = 16;
    [DllImport(LibIVR)]
    public static extern bool IVR_ResetPose();
    [DllImport(LibIVR)]
    protected static extern bool IVR_IsHMDStart();
    [DllImport(LibIVR)]
    public static extern void IVR_SensorPuse();
    [DllImport(LibIVR)]
    public static extern void IVR_SensorResume();
    [DllImport(LibIVR)]
    public static extern void IVR_StartAccelMountedCalication();
    [DllImport(LibIVR)]
    public static extern int IVR_GetAccelMountedCalicationState();
    [DllImport(LibIVR)]
    protected static extern bool IVR_GetEyeHeight(ref float eyeHeight);
    [DllImport(LibIVR)]
    public static extern IntPtr IVR_SetMediaSurface(Int32 surfaceTexId);
    [DllImport(LibIVR)]
    public static extern void IVR_SetMovieWH(Int32 w, Int32 h);
    [DllImport(LibIVR)]
    public static extern void IVR_GetAcceleration(ref float x, ref float y, ref float z);

    [DllImport(LibIVR)]
    public static extern void IVR_Trace_Begin(string tag);
    [DllImport(LibIVR)]
    public static extern void IVR_Trace_End();

    public static UnityPluginSender Instance
    {
        get
        {
            if (minstance == null)
            {
                minstance = new UnityPluginSender();
            }

            return minstance;
        }
    }

    [DllImport(LibIVR)]
    private static extern int IVR_GetPlatform();
    public static hmdType_t GetHMDType()
    {
        try
        {
            return (hmdType_t)IVR_GetPlatform();
        }
        catch (Exception) { }

        return hmdType_t.HMD_SAMSUNG_7420_P3;
    }
    #endregion IVRApp Rendering Control

    public void SendType(UnityRenderType type)
    {
        // EncodeType clears bit 31, so a type event never looks like a data event, which always
        // has IS_DATA_FLAG set.
        GL.IssuePluginEvent(EncodeType((int)type));
    }

    public void SendType(UnityRenderType type, int textureid)
    {
        //data first
        GL.IssuePluginEvent(EncodeData((int)type, textureid, 0));
        // A 32-bit texture id travels as two 16-bit halves: pos 0 carries the low half, pos 1 the
        // high half, and the type event follows both.
        GL.IssuePluginEvent(EncodeData((int)type, textureid, 1));

        //then type
        GL.IssuePluginEvent(EncodeType((int)type));
    }

    #region OnUnity4.3Rendering
    private int EncodeType(int eventType)
    {
        return (eventType & (int.MaxValue));
    }

    private int EncodeData(int eventId, int eventData, int pos)
    {
        // For eventId 3 and eventData 0x12345678, pos 0 yields 0x86005678 (flag, type 0x06000000,
        // low half 0x5678) and pos 1 yields 0xC6001234; event ids above 31 lose bits to the
        // five-bit type mask.
        return 0 | unchecked((int)IS_DATA_FLAG) | (pos << DATA_POS_SHIFT & (int)DATA_POS_MASK) | ((eventId << EVENT_TYPE_SHIFT) & (int)EVENT_TYPE_MASK) | ((int)((uint)eventData >> (pos * PAYLOAD_SHIFT)) & (int)PAYLOAD_MASK);
    }
    #endregion OnUnity4.3Rendering

    [DllImport(LibIVR)]
    public static extern bool IVR_SetPose(float newYaw);
}

}
