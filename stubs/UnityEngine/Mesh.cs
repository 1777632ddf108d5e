// Stand-in for the Unity engine's UnityEngine.Mesh and MeshFilter: mesh data (texture coordinates)
// held for the code that sets it; nothing is drawn.
namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector2[] m_UV = new Vector2[0];

        public Vector2[] uv
        {
            get { return (Vector2[])m_UV.Clone(); }
            set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;

        // As in Unity, a filter with no mesh makes a new one when asked.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) m_Mesh = new Mesh();
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }
}
