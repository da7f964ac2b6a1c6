using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// An input field whose label draws emoji (when its text is a TextWithEmoji and CheckEmoji is on), and which tells
    /// when it gains and loses the focus.
    /// </summary>
    public class InputFieldWithEmoji : InputField
    {
        public UnityEvent onSelect = new UnityEvent();
        public UnityEvent onDeselect = new UnityEvent();

        bool checkEmoji = true;

        /// <summary>
        /// Off for a password, whose label shows only masks.
        /// </summary>
        public bool CheckEmoji
        {
            set { checkEmoji = value; }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            onSelect.Invoke();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            onDeselect.Invoke();
        }

        /// <summary>
        /// Redraws the label from the text.
        /// </summary>
        public void ForceUpdate()
        {
            ForceLabelUpdate();
            if (checkEmoji && textComponent is TextWithEmoji)
            {
                textComponent.text = text;
            }
        }

        public void ResetText()
        {
            text = string.Empty;
            ForceUpdate();
        }
    }
}
