// Stand-in for Unity's InputField: the text (kept within characterLimit and passed through onValidateInput), shown on its
// text component (masked for passwords) with the placeholder shown while empty; onValueChanged on each change, onEndEdit
// when editing ends (DeactivateInputField, deselect, submit).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] ContentType m_ContentType;
        [SerializeField] LineType m_LineType;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] char m_AsteriskChar = '*';
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = "";
        OnValidateInput m_OnValidateInput;
        bool focused;

        public string text { get => m_Text; set => SetText(value); }
        public Text textComponent { get => m_TextComponent; set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get => m_Placeholder; set { m_Placeholder = value; UpdateLabel(); } }
        /// <summary>
        /// Unlike Unity, where the content type also sets the character validation and the line and
        /// input types, here it only decides whether the label is masked, so text is never filtered
        /// by it.
        /// </summary>
        public ContentType contentType { get => m_ContentType; set { if (m_ContentType == value) return; m_ContentType = value; UpdateLabel(); } }
        public int characterLimit { get => m_CharacterLimit; set { if (m_CharacterLimit == Math.Max(0, value)) return; m_CharacterLimit = Math.Max(0, value); UpdateLabel(); } }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public OnValidateInput onValidateInput { get => m_OnValidateInput; set => m_OnValidateInput = value; }

        protected override void Awake()
        {
            base.Awake();
            // The serializer cannot place the abstract Graphic; a default InputField has a Text placeholder child.
            if (m_Placeholder == null)
            {
                var go = new GameObject("Placeholder", typeof(RectTransform));
                go.transform.SetParent(transform, false);
                m_Placeholder = go.AddComponent<Text>();
            }
        }

        protected override void OnEnable() { base.OnEnable(); UpdateLabel(); }
        protected override void OnDisable() { DeactivateInputField(); base.OnDisable(); }

        void SetText(string value)
        {
            if (m_Text == value) return;
            value = (value ?? "").Replace("\0", "");
            if (m_LineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\t", "");
            if (m_OnValidateInput != null)
            {
                string result = "";
                int count = m_CharacterLimit > 0 ? Math.Min(m_CharacterLimit, value.Length) : value.Length;
                for (int i = 0; i < count; i++)
                {
                    char c = m_OnValidateInput(result, result.Length, value[i]);
                    if (c != 0) result += c;
                }
                value = result;
            }
            else if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            m_OnValueChanged.Invoke(m_Text);
            UpdateLabel();
        }

        public void ForceLabelUpdate() => UpdateLabel();

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_ContentType == ContentType.Password ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            focused = true;
        }

        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            if (IsInteractable()) m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
    }
}
