// Stand-in for the Unity engine's UnityEngine.RenderTexture and RenderTextureFormat: a render
// target's settings and whether it was created; nothing is rendered.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        Default = 7,
        DefaultHDR = 9
    }

    public class RenderTexture : Texture
    {
        private bool m_Created;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
            antiAliasing = 1;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }

        public RenderTextureFormat format { get; set; }

        public int antiAliasing { get; set; }

        public bool Create()
        {
            m_Created = true;
            return true;
        }

        public bool IsCreated() { return m_Created; }
    }
}
