using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// An on/off switch: its button flips it, its on mark shows the state, and onValueChanged tells each change (setting
    /// the state it already has tells nothing).
    /// </summary>
    public class UIToggle : UIComponent
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField]
        private Button toggleButton;

        [SerializeField]
        private Image onMark;

        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }

                _isOn = value;
                onMark.gameObject.SetActive(_isOn);
                onValueChanged.Invoke(_isOn);
            }
        }

        void OnEnable()
        {
            toggleButton.onClick.AddListener(Flip);
            onMark.gameObject.SetActive(_isOn);
        }

        void OnDisable()
        {
            toggleButton.onClick.RemoveListener(Flip);
        }

        void Flip()
        {
            isOn = !isOn;
        }
    }
}
