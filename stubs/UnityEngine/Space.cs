// Stand-in for the Unity engine's UnityEngine.Space: the frame a Transform moves in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
