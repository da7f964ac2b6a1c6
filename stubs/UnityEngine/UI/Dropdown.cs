// Stand-in for Unity's Dropdown: its options, the chosen index (a change invokes onValueChanged) and the caption text
// that shows the chosen option.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        /// <summary>
        /// OptionData holds only text here; Unity's also holds an image.
        /// </summary>
        [Serializable]
        public class OptionData
        {
            [SerializeField] string m_Text;
            public OptionData(string text) { m_Text = text; }
            public string text { get => m_Text; set => m_Text = value; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] Text m_CaptionText;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public Text captionText { get => m_CaptionText; set { m_CaptionText = value; RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public int value
        {
            get => m_Value;
            set
            {
                if (value == m_Value || m_Options.Count == 0) return;
                m_Value = Math.Max(0, Math.Min(value, m_Options.Count - 1));
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            var data = m_Options.Count > 0 ? m_Options[Math.Max(0, Math.Min(m_Value, m_Options.Count - 1))] : null;
            if (m_CaptionText != null) m_CaptionText.text = data?.text ?? "";
        }

        public void AddOptions(List<string> options)
        {
            foreach (var o in options) m_Options.Add(new OptionData(o));
            RefreshShownValue();
        }
        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }
    }
}
