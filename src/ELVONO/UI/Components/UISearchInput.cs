/*
 * Wraps an emoji-capable input field as a search box: when editing ends, the entered text is
 * passed to listeners through the OnSearchSubmit event. The end-edit listener is added in OnEnable
 * and removed in OnDisable, so a disabled box raises no submissions.
 */
namespace ELVONO.UI.Components {
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using ELVONO.UI.Config;
    using ELVONO.UI.Core;

    public class UISearchInput : UIComponent {
        [System.Serializable]
        public class SearchSubmitEvent : UnityEvent<string> { }

        [SerializeField]
        protected Image backgroundImage;

        [SerializeField]
        protected InputFieldWithEmoji inputField;

        public SearchSubmitEvent OnSearchSubmit;

        public void UpdateConfiguration(UISearchInputConfig config) {
            this.backgroundImage.UpdateConfiguration(config.backgroundImageConfig);
        }

        void Start() {
            if (applyConfig) {
                UpdateConfiguration(UIConfig.searchInputConfig);
            }
        }

        /// <summary>
        /// Sets the text only when the placeholder exists and carries a Text component; otherwise
        /// the call does nothing.
        /// </summary>
        public void setPlaceHolderText(string text) {
            if (inputField.placeholder != null 
                && inputField.placeholder.GetComponent<Text>() != null) {
                inputField.placeholder.GetComponent<Text>().text = text;
            }
        }

        public void ResetText() {
            inputField.text = string.Empty;
            inputField.ForceUpdate();
        }

        /// <summary>
        /// applyConfig is cleared before base.Awake runs, and Start only applies
        /// UIConfig.searchInputConfig when the flag is true.
        /// </summary>
        protected override void Awake() {
            applyConfig = false;
            base.Awake();
            Initialize();
        }

        protected void Initialize() {
        }

        void OnEnable() {
            inputField.onEndEdit.AddListener(onEndEditEvent);
        }

        void OnDisable() {
            inputField.onEndEdit.RemoveListener(onEndEditEvent);
        }

        private void onEndEditEvent(string text) {
            Debug.Log("onEndEditEvent");
            OnSearchSubmit.Invoke(text);
        }

        private void onValueChangeEvent(string text) {
            Debug.Log("onValueChangeEvent");
            OnSearchSubmit.Invoke(text);
        }
    }

}
