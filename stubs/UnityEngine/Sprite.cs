// Stand-in for the Unity engine's UnityEngine.Sprite: a region of a texture with a pivot.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = pivot;
            return s;
        }

        public Rect textureRect { get { return m_Rect; } }
    }
}
