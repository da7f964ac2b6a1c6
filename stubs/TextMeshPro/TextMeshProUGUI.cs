// Stand-in for TextMesh Pro's TextMeshProUGUI: a UI text holding its string (kept serialized, so Instantiate copies it), which the screen lists.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField] string m_text = "";

        public string text
        {
            get => m_text;
            set
            {
                if (m_text == value) return;
                m_text = value;
                SetVerticesDirty();
            }
        }
    }
}
