// Stand-in for the Baofeng Mojing SDK's CrossPlatformInputManager (namespace
// MojingSample.CrossPlatformInput), written from the calls of VRInput.cs. No Mojing controller is
// attached to this host, so no button is ever released.
namespace MojingSample.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonUp(string name)
        {
            return false;
        }
    }
}
