// Stand-in for the Unity engine's UnityEngine.QualitySettings: the quality values the code sets.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }
}
