// Stand-in for Unity's Text and TextGenerator: the text, size and alignment it holds; its mesh is laid out as
// one quad (four vertices) per character on a fixed grid (half the font size wide, the font size high), wrapped at the rect.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
        TextGenerator generator;

        public virtual string text
        {
            get => m_Text;
            set
            {
                if (string.IsNullOrEmpty(value)) { if (string.IsNullOrEmpty(m_Text)) return; m_Text = ""; }
                else if (m_Text == value) return;
                else m_Text = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
        public int fontSize { get => m_FontSize; set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); SetLayoutDirty(); } }
        public TextGenerator cachedTextGenerator => generator ?? (generator = new TextGenerator());

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var gen = cachedTextGenerator;
            gen.Populate(m_Text ?? "", GetRect(), m_FontSize, m_Alignment, color);
            var quad = new UIVertex[4];
            for (int i = 0; i + 3 < gen.verts.Count; i += 4)
            {
                for (int k = 0; k < 4; k++) quad[k] = gen.verts[i + k];
                vh.AddUIVertexQuad(quad);
            }
        }
    }
}

namespace UnityEngine
{
    public sealed class TextGenerator
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public IList<UIVertex> verts => vertices;
        public int vertexCount => vertices.Count;

        // Each character, line breaks included, gets the quad top-left, top-right, bottom-right, bottom-left.
        internal void Populate(string text, Rect rect, int fontSize, TextAnchor alignment, Color color)
        {
            vertices.Clear();
            float w = fontSize * 0.5f, h = fontSize;
            var lines = new List<List<int>> { new List<int>() };
            for (int i = 0; i < text.Length; i++)
            {
                var line = lines[lines.Count - 1];
                // Breaks mid-word as soon as the next cell would pass the rect's width; Unity's
                // wrapping breaks at spaces where it can.
                if (text[i] != '\n' && rect.width > 0f && line.Count > 0 && (line.Count + 1) * w > rect.width)
                    lines.Add(line = new List<int>());
                line.Add(i);
                if (text[i] == '\n') lines.Add(new List<int>());
            }
            int column = (int)alignment % 3, row = (int)alignment / 3;
            float top = rect.y + rect.height - (rect.height - lines.Count * h) * row * 0.5f;
            var quads = new UIVertex[text.Length * 4];
            // Every line is laid out, even past the rect's bottom; Unity's default vertical
            // overflow truncates lines that do not fit.
            for (int l = 0; l < lines.Count; l++)
            {
                var line = lines[l];
                int shown = line.Count > 0 && text[line[line.Count - 1]] == '\n' ? line.Count - 1 : line.Count;
                float left = rect.x + (rect.width - shown * w) * column * 0.5f, y = top - l * h;
                for (int c = 0; c < line.Count; c++)
                {
                    float x = left + c * w, cw = c < shown ? w : 0f;
                    int at = line[c] * 4;
                    quads[at] = Vert(x, y, color);
                    quads[at + 1] = Vert(x + cw, y, color);
                    quads[at + 2] = Vert(x + cw, y - h, color);
                    quads[at + 3] = Vert(x, y - h, color);
                }
            }
            vertices.AddRange(quads);
        }

        static UIVertex Vert(float x, float y, Color color)
        {
            var v = UIVertex.simpleVert;
            v.position = new Vector3(x, y, 0f);
            v.color = color;
            return v;
        }
    }
}
