// Stand-in for the Unity engine's UnityEngine.Texture and TextureWrapMode: an image's size and
// settings; no pixels reach a GPU.
namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Clamp = 1
    }

    public class Texture : Object
    {
        private static int s_NextNativeId = 1;
        private int m_NativeId;
        private int m_Width;
        private int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }

        public virtual int height { get { return m_Height; } set { m_Height = value; } }

        public TextureWrapMode wrapMode { get; set; }

        // The id a native plugin would get: one per texture, given when first asked.
        public int GetNativeTextureID()
        {
            if (m_NativeId == 0) m_NativeId = s_NextNativeId++;
            return m_NativeId;
        }
    }
}
