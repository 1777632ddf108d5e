// Stand-in for the Unity engine's UnityEngine.VR.InputTracking: head tracking. No headset is
// tracked here (the head's pose is what the Player sets), so recentering has nothing to reset.
namespace UnityEngine.VR
{
    public static class InputTracking
    {
        public static void Recenter()
        {
        }
    }
}
