// Stand-in for the Unity engine's UnityEngine.Texture2D: a picture held as its size and, once set,
// its pixels. LoadImage reads the size from PNG or JPEG data (nothing is decoded beyond that) and keeps
// PNG data, which EncodeToPNG gives back (the Player's screen writes it to a file).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private static Texture2D s_Black;
        private Color[] m_Pixels;
        private byte[] m_Png;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Unity's built-in 4x4 black texture: one shared instance.
        public static Texture2D blackTexture
        {
            get
            {
                if (s_Black == null)
                {
                    s_Black = new Texture2D(4, 4);
                    s_Black.name = "UnityBlack";
                    for (int y = 0; y < 4; y++)
                        for (int x = 0; x < 4; x++)
                            s_Black.SetPixel(x, y, Color.black);
                }
                return s_Black;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            m_Png = null;
            if (m_Pixels == null || m_Pixels.Length != width * height)
            {
                m_Pixels = new Color[width * height];
                for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
            }
            m_Pixels[y * width + x] = color;
        }

        // Uploads pixels to the GPU in Unity; there is none here.
        public void Apply()
        {
        }

        // Compresses to DXT/ETC in Unity; the size stays, so nothing changes here.
        public void Compress(bool highQuality)
        {
        }

        // Takes the size of a PNG or JPEG image. Other data fails and leaves Unity's 8x8 error
        // image, as Unity does.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            m_Png = null;
            if (!ReadImageSize(data, out w, out h))
            {
                width = 8;
                height = 8;
                m_Pixels = null;
                return false;
            }
            width = w;
            height = h;
            m_Pixels = null;
            if (data[0] == 0x89)
                m_Png = data;
            return true;
        }

        // The PNG data the picture was loaded from; null for any other texture (no encoder here).
        public byte[] EncodeToPNG()
        {
            return m_Png;
        }

        private static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            // PNG: signature, then the IHDR chunk with big-endian width and height
            if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            // JPEG: walk the segments to a start-of-frame marker
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) return false;
                    byte marker = d[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (sof)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }
}
