/*
 * Settings input row that wraps an emoji-capable field with an icon, a message line and an
 * optional remaining-characters label. While the field is selected, each edit updates the
 * remaining-count label. Each edit also tints the icon green when the text length lies within the
 * min/max limits and IsMatched is true, and gray otherwise. Ending the edit forwards the text
 * through onSettingsUpdate. SetCharacterLimit turns on both the label and icon validation; until
 * it is called, the icon is only set to gray, by SetErrorMessage and Reset.
 */
namespace ELVONO.UI.Components {
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using ELVONO.UI.Config;
    using ELVONO.UI.Core;

    public class UIUpdateSettingsInput : UIComponent {

        [SerializeField]
        protected Image backgroundImage;

        [SerializeField]
        protected Image icon;

        [SerializeField]
        protected InputFieldWithEmoji inputField;

        [SerializeField]
        protected Text messageText;

        [SerializeField]
        protected Text limitText;

        
       
        public UpdateSettingsEvent onSettingsUpdate;

        private int minCharacterLimit = 0;
        /// <summary>
        /// With the default range of 0 to int.MaxValue, any length counts as valid until
        /// SetCharacterLimit narrows it.
        /// </summary>
        private int maxCharacterLimit = int.MaxValue;
        private bool isCharacterLimitDisaplayEnabled = false;

        /// <summary>
        /// Outside flag combined with the length check to decide validity. Start and Reset set it
        /// back to true.
        /// </summary>
        private bool _isMatched = true;

        /// <summary>
        /// Normal color of the icon. color is set when input field is not valid or deselected.
        /// </summary>
        private Color normalColor = new Color(0.78125f, 0.78125f, 0.78125f, 1.0f);

        /// <summary>
        /// Valid color of the icon. color is set when input field is selected and value is valid.
        /// </summary>
        private Color validColor = new Color(0.24609375f, 0.83984375f, 0.43359375f, 1.0f);

        private bool isSelected = false;

        public bool IsInteractable {
            get {
                return inputField.interactable;
            }
            set {
                inputField.interactable = value;
            }
        }

        public bool IsMatched { 
            get {
                return _isMatched;
            }
            set {
                _isMatched = value;
            }
        }

        public InputField InputField {
            get { return inputField; }
        }

        [System.Serializable]
        public class UpdateSettingsEvent : UnityEvent<string> { }

        public void UpdateConfiguration(UIUpdateSettingsInputConfig config) {
            this.backgroundImage.UpdateConfiguration(config.backgroundConfig);
            this.icon.UpdateConfiguration(config.iconConfig);
            this.messageText.UpdateConfiguration(config.messageConfig);
        }
     
        void Start() {
            IsMatched = true;
            if (applyConfig) {
                UpdateConfiguration(UIConfig.updateSettingsInputConfig);
            }
        }

        /// <summary>
        /// Password mode is only ever switched on here, with emoji checking turned off for it.
        /// Clearing the error first grays the icon, and UpdateIconColor may then turn it green.
        /// </summary>
        public void SetText(string text, bool isPasswordInput = false) {
            if (isPasswordInput) {
                inputField.CheckEmoji = false;
                inputField.contentType = InputField.ContentType.Password;
            }

            SetErrorMessage(string.Empty);
            inputField.text = text;
            inputField.ForceUpdate();
            UpdateIconColor();
        }

        public string GetText() {
            return inputField.text;
        }

        public void SetPlaceHolderText(string text) {
            if (inputField.placeholder != null
                && inputField.placeholder.GetComponent<Text>() != null) {
                inputField.placeholder.GetComponent<Text>().text = text;
            }
        }

        /// <summary>
        /// A null or empty message hides the message line. The icon is reset to gray even when the
        /// message is only being cleared.
        /// </summary>
        public void SetErrorMessage(string errMessage) {
            bool hasErrMessage = !string.IsNullOrEmpty(errMessage);
            messageText.gameObject.SetActive(hasErrMessage);
            messageText.text = errMessage;
            this.icon.color = normalColor;
        }

        /// <summary>
        /// Only max is enforced by the field itself; min is used only for the icon color. This also
        /// enables the remaining-count label and icon validation, and nothing here turns them off
        /// again.
        /// </summary>
        public void SetCharacterLimit(int min, int max) {
            minCharacterLimit = min;
            maxCharacterLimit = max;
            this.inputField.characterLimit = maxCharacterLimit;

            isCharacterLimitDisaplayEnabled = true;
        }

        /// <summary>
        /// limitText is optional, so it is null-checked before being blanked.
        /// </summary>
        public void Reset() {

            inputField.ResetText();
            IsMatched = true;
            inputField.placeholder.gameObject.SetActive(true);
            messageText.gameObject.SetActive(false);            
            messageText.text = string.Empty;
            icon.color = normalColor;
            if (limitText != null) {
                limitText.text = string.Empty;
            }
        }

        /// <summary>
        /// applyConfig is cleared before base.Awake, so Start skips
        /// UIConfig.updateSettingsInputConfig unless the flag is set true later.
        /// </summary>
        protected override void Awake() {
            applyConfig = false;

            base.Awake();
            Initialize();
        }

        protected void Initialize() {
        }

        /// <summary>
        /// Every listener added here has a matching removal in OnDisable, so a disabled row reacts
        /// to no input events.
        /// </summary>
        void OnEnable() {
            inputField.onEndEdit.AddListener(onEndEditEvent);
            inputField.onValueChanged.AddListener(onInputFieldValueChange);
            inputField.onSelect.AddListener(onInputFieldSelect);
            inputField.onDeselect.AddListener(onInputFieldDeselect);
            
        }

        void OnDisable() {
            inputField.onEndEdit.RemoveListener(onEndEditEvent);
            inputField.onValueChanged.RemoveListener(onInputFieldValueChange);
            inputField.onSelect.RemoveListener(onInputFieldSelect);
            inputField.onDeselect.RemoveListener(onInputFieldDeselect);
        }

        /// <summary>
        /// The error is cleared first, which grays the icon, and UpdateIconColor then re-evaluates
        /// it for the current text.
        /// </summary>
        void onInputFieldSelect() {

            isSelected = true;
            SetErrorMessage(string.Empty);
            UpdateCharacterLimitLabel();
            UpdateIconColor();            
        }

        /// <summary>
        /// The label is blanked, but the icon keeps its last color, because UpdateIconColor checks
        /// only length and IsMatched, not selection.
        /// </summary>
        void onInputFieldDeselect() {

            isSelected = false;
                      
            if (limitText != null) {
                limitText.text = string.Empty;
            }
            UpdateIconColor();
        }

        private void onEndEditEvent(string text) {           
            onSettingsUpdate.Invoke(text);
        }

        /// <summary>
        /// Changes made while the field is not selected, such as SetText from code, skip these
        /// updates; SetText updates the icon color itself.
        /// </summary>
        private void onInputFieldValueChange(string text) {

            if (isSelected) {
                UpdateCharacterLimitLabel();
                UpdateIconColor();
            }
        }
        
        private void UpdateCharacterLimitLabel() {
            int characterLimit = inputField.characterLimit;

            // A characterLimit of 0 means no limit on a Unity InputField, so no count is shown
            // then. For example, a limit of 20 with 7 characters typed shows 13.
            if (isCharacterLimitDisaplayEnabled && IsInteractable && characterLimit != 0 && limitText != null) {
                int characters = inputField.text.Length;
                limitText.text = (characterLimit - characters).ToString();
                
            }
        }

        private void UpdateIconColor() {
            if (!isCharacterLimitDisaplayEnabled || !IsInteractable) {
                return;
            }

            string text = inputField.text;
            // For example, with limits 3 to 20 and IsMatched true, "abc" (3 characters) turns
            // green and "ab" (2) stays gray.
            if (text.Length >= minCharacterLimit && text.Length <= maxCharacterLimit && IsMatched) {
                icon.color = validColor;
            }
            else {
                icon.color = normalColor;
            }
        }
    }
}
