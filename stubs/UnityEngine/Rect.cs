// Stand-in for the Unity engine's UnityEngine.Rect: a 2D rectangle (position and size).
namespace UnityEngine
{
    /// <summary>
    /// Keeps only width and height; the constructor drops x and y, which Unity's Rect keeps as its
    /// position.
    /// </summary>
    public struct Rect
    {
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_Width = width; m_Height = height;
        }

        public float width { get { return m_Width; } set { m_Width = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        public Vector2 size
        {
            get { return new Vector2(m_Width, m_Height); }
            set { m_Width = value.x; m_Height = value.y; }
        }
    }
}
