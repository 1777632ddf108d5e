// Stand-in for the Unity engine's UnityEngine.RaycastHit: where a ray hit which collider.
namespace UnityEngine
{
    public struct RaycastHit
    {
        private Collider m_Collider;

        internal RaycastHit(Collider collider, Vector3 point)
        {
            m_Collider = collider;
            this.point = point;
        }

        public Collider collider
        {
            get { return m_Collider; }
        }

        public Transform transform
        {
            get { return m_Collider != null ? m_Collider.transform : null; }
        }

        public Vector3 point { get; set; }

        // The middle of the surface the user looks at.
        public Vector2 textureCoord
        {
            get { return new Vector2(0.5f, 0.5f); }
        }
    }
}
