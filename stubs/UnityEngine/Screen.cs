// Stand-in for the Unity engine's UnityEngine.Screen: the display size of the headset.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }
}
