// Stand-in for the Unity engine's UnityEngine.Sprite: a region of a texture with a pivot.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Rect m_Rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Rect = rect;
            return s;
        }

        public Rect textureRect { get { return m_Rect; } }
    }
}
