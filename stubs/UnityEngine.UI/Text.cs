// Stand-in for the Unity engine's UnityEngine.UI.Text: a text holder; nothing is rendered. Its
// preferred width is measured with a plain font model: a wide (CJK, full-width) character takes
// the font size, any other half of it.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

        // The width of the longest line.
        public virtual float preferredWidth
        {
            get
            {
                float widest = 0f, line = 0f;
                foreach (char c in m_Text)
                {
                    if (c == '\n')
                    {
                        line = 0f;
                        continue;
                    }
                    line += IsWide(c) ? m_FontSize : m_FontSize * 0.5f;
                    if (line > widest) widest = line;
                }
                return widest;
            }
        }

        private static bool IsWide(char c)
        {
            return (c >= '\u1100' && c <= '\u115F') || (c >= '\u2E80' && c <= '\uA4CF') || (c >= '\uAC00' && c <= '\uD7A3')
                || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFE30' && c <= '\uFE4F') || (c >= '\uFF00' && c <= '\uFF60')
                || (c >= '\uFFE0' && c <= '\uFFE6');
        }
    }
}
