// Stand-in for the Unity engine's UnityEngine.Collider: what a ray can hit; a disabled one is not hit.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
