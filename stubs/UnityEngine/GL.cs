// Stand-in for the Unity engine's UnityEngine.GL: immediate-mode drawing and native plugin events.
// There is no graphics device and no native plugin here, so the calls draw and send nothing.
namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;

        public static void IssuePluginEvent(int eventID)
        {
        }

        public static void IssuePluginEvent(System.IntPtr callback, int eventID)
        {
        }

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int mode)
        {
        }

        public static void Color(Color c)
        {
        }

        public static void Vertex3(float x, float y, float z)
        {
        }

        public static void End()
        {
        }
    }
}
