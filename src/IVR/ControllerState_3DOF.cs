using System.Runtime.InteropServices;

namespace IVR
{
/// <summary>
/// Controller state as the native controller library writes it: rotation, raw sensors, button bits,
/// trigger (0-255) and touchpad position.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct ControllerState_3DOF
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public float[] sRotation;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public short[] sAcceleration;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public short[] sGyroscope;
    public int wButtons;
    public int bTrigger;
    public int sThumbX;
    public int sThumbY;
}
}
