// Stand-in for OpenVR's EVRButtonId (namespace Valve.VR), written from the calls of ViveInput.cs.
namespace Valve.VR
{
    public enum EVRButtonId
    {
        k_EButton_Axis0 = 32
    }
}
