// Stand-in for the Unity engine's UnityEngine.Renderer, MeshRenderer and LineRenderer: the
// materials and line points a renderer holds; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material m_SharedMaterial;

        // As in Unity, reading material gives this renderer its own copy of the shared material
        // (a blank one when none is set), which from then on is also the shared one; a copied
        // renderer makes its own copy again.
        public Material material
        {
            get
            {
                if (m_SharedMaterial == null || m_SharedMaterial.m_Owner != this)
                {
                    m_SharedMaterial = m_SharedMaterial == null ? new Material() : new Material(m_SharedMaterial);
                    m_SharedMaterial.m_Owner = this;
                }
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                if (value != null) value.m_Owner = this;
            }
        }

        // A renderer holds a material, as one from a prefab does: a blank one when none is set.
        public Material sharedMaterial
        {
            get
            {
                if (m_SharedMaterial == null) m_SharedMaterial = new Material();
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] private Vector3[] m_Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Length) m_Positions[index] = position;
        }
    }
}
