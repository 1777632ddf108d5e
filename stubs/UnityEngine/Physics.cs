// Stand-in for the Unity engine's UnityEngine.Physics: there is no 3D scene to trace, so a ray hits
// what the host says the user looks at (EngineHost.LookAt) while that object is active, has an
// enabled collider and is on a layer of the mask, however far; the hit point is the object's position.
namespace UnityEngine
{
    public static class Physics
    {
        // Every layer but "Ignore Raycast" (2), as in Unity.
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            GameObject target = EngineHost.s_LookTarget;
            if (target == null || !target.activeInHierarchy || (layerMask & (1 << target.layer)) == 0)
                return false;
            Collider collider = null;
            foreach (Collider c in target.GetComponents<Collider>())
            {
                if (c.enabled)
                {
                    collider = c;
                    break;
                }
            }
            if (collider == null)
                return false;
            Vector3 point = target.transform.position;
            hitInfo = new RaycastHit(collider, point);
            return true;
        }
    }
}
