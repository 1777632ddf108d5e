// Stand-in for OpenVR's VRTextureBounds_t (namespace Valve.VR), written from the calls of SteamVR_TestTrackedCamera.cs.
namespace Valve.VR
{
    public struct VRTextureBounds_t
    {
        public float uMin;
        public float vMin;
        public float uMax;
        public float vMax;
    }
}
