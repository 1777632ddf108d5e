// Stand-in for the Unity engine's UnityEngine.Ray: its origin.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }
    }
}
