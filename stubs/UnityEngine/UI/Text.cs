// Stand-in for Unity's UnityEngine.UI.Text: a text label; preferredWidth is estimated from the glyph count
// (half an em for ASCII, a full em for wide glyphs such as CJK).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] string m_Text = string.Empty;
        [SerializeField] int m_FontSize = 14;

        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

        public float preferredWidth
        {
            get
            {
                float width = 0f, line = 0f;
                foreach (char c in m_Text)
                {
                    if (c == '\n') { line = 0f; continue; }
                    line += c < 128 ? 0.5f * m_FontSize : m_FontSize;
                    if (line > width) width = line;
                }
                return width;
            }
        }
    }
}
