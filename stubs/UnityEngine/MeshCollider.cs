// Stand-in for the Unity engine's UnityEngine.MeshCollider: a collider shaped like a mesh.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
