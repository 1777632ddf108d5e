// Stand-in for the Unity engine's UnityEngine.RuntimePlatform: the platforms the code names, with
// Unity's values.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }
}
