// Stand-in for the Unity engine's UnityEngine.UI.Graphic and MaskableGraphic: the base of UI
// elements that show something: a colour, a material and the element's RectTransform (which, as in
// Unity, adding a Graphic gives its object). Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        // The element's material: the one set, else one of its own (as a prefab's element has).
        public virtual Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material();
                return m_Material;
            }
            set { m_Material = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
