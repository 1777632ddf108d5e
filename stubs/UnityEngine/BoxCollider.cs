// Stand-in for the Unity engine's UnityEngine.BoxCollider: a box-shaped collider.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }
}
