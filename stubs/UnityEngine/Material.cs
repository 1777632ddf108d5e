// Stand-in for the Unity engine's UnityEngine.Material: a shader's name and the values set on it
// (floats, textures, colour, keywords), kept so they can be read back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        // The renderer whose own copy this is (see Renderer.material).
        internal Renderer m_Owner;
        private Shader m_Shader;
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private HashSet<string> m_Keywords = new HashSet<string>();
        private Color m_Color = Color.white;
        private Vector2 m_MainTextureOffset;
        private Vector2 m_MainTextureScale = new Vector2(1f, 1f);

        public Material()
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
        }

        // A copy, as Renderer.material makes of a shared material.
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            m_Shader = source.m_Shader;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Keywords = new HashSet<string>(source.m_Keywords);
            m_Color = source.m_Color;
            m_MainTextureOffset = source.m_MainTextureOffset;
            m_MainTextureScale = source.m_MainTextureScale;
        }

        public Color color { get { return m_Color; } set { m_Color = value; } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public Vector2 mainTextureOffset { get { return m_MainTextureOffset; } set { m_MainTextureOffset = value; } }

        public Vector2 mainTextureScale { get { return m_MainTextureScale; } set { m_MainTextureScale = value; } }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public float GetFloat(string name)
        {
            float v;
            return m_Floats.TryGetValue(name, out v) ? v : 0f;
        }

        public void SetTexture(string name, Texture texture) { m_Textures[name] = texture; }

        public Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }

        // Readies the material for immediate drawing in Unity; there is nothing to draw, so the
        // pass exists when the material has a shader.
        public bool SetPass(int pass) { return m_Shader != null && pass == 0; }
    }
}
