// Stand-in for the SteamVR plugin's SteamVR_Controller (global), written from the calls of ViveInput.cs
// and SteamVR_TestThrow.cs. No SteamVR runtime or controller is attached to this host: each device index
// has a device that has no button pressed or touched, no axis moved and no motion.
using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

public class SteamVR_Controller
{
    private static readonly Dictionary<int, Device> devices = new Dictionary<int, Device>();

    public class ButtonMask
    {
        public const ulong ApplicationMenu = 1ul << 1;
        public const ulong Touchpad = 1ul << 32;
        public const ulong Trigger = 1ul << 33;
    }

    public class Device
    {
        public Vector3 velocity
        {
            get { return Vector3.zero; }
        }

        public Vector3 angularVelocity
        {
            get { return Vector3.zero; }
        }

        public bool GetTouch(ulong buttonMask)
        {
            return false;
        }

        public bool GetTouchDown(ulong buttonMask)
        {
            return false;
        }

        public bool GetTouchUp(ulong buttonMask)
        {
            return false;
        }

        public bool GetPressUp(ulong buttonMask)
        {
            return false;
        }

        public Vector2 GetAxis(EVRButtonId buttonId = EVRButtonId.k_EButton_Axis0)
        {
            return Vector2.zero;
        }

        public void TriggerHapticPulse(ushort durationMicroSec = 500, EVRButtonId buttonId = EVRButtonId.k_EButton_Axis0)
        {
        }
    }

    public static Device Input(int deviceIndex)
    {
        Device device;
        if (!devices.TryGetValue(deviceIndex, out device))
        {
            device = new Device();
            devices[deviceIndex] = device;
        }
        return device;
    }
}
