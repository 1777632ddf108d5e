// Stand-in for the Unity engine's UnityEngine.Touch: one finger on a touch surface.
namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }
}
