/*
 * Lets the user turn an optional password on, type it and its confirmation, and checks both. The
 * toggle drives IsEnabled, whose setter resets both inputs and shows or hides them. While the
 * component is enabled, edits to the first input update a trimmed copy that the confirmation is
 * matched against, and spaces are rejected as they are typed in either field. A caller uses
 * IsValid to show errors, or GetPassword to read the result, which is empty whenever the password
 * is off or invalid.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Facebook.MiniJSON;
using ELVONO;
using ELVONO.UI.Coroutines;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIPasswordView : UIComponent
    {
        /// <summary>
        /// Inclusive length bounds: 6 and 20 pass, 5 and 21 fail. They serve as the input limits
        /// set in Awake and as the checks in IsValid and OnPasswordUpdate.
        /// </summary>
        private const int PASSWORD_MIN_LENGTH = 6;
        private const int PASSWORD_MAX_LENGTH = 20;

        [SerializeField]
        private Image headerBackgroundImage = default;
        [SerializeField]
        private Text headerLabel = default;
        [SerializeField]
        private Image iconImage = default;
        [SerializeField]
        private UIToggle toggleButton = default;
        [SerializeField]
        private UIUpdateSettingsInput passwordInput = default;
        [SerializeField]
        private UIUpdateSettingsInput passwordConfirmInput = default;

        public ValueChangeEvent onValueChanged = default;

        private bool _isEnabled;
        public bool IsEnabled {
            get {
                return _isEnabled;
            }
            // Every assignment, even of an unchanged value, runs UpdateView. That resets both
            // inputs and syncs the toggle and the input visibility.
            set {
                _isEnabled = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Trimmed text of the first input, stored by OnPasswordUpdate. The confirmation is
        /// compared with this copy, not with the input's current text. It starts empty, so a typed
        /// confirmation is a mismatch until the first input has reported an update.
        /// </summary>
        private string _password = string.Empty;

        protected override void Awake()
        {
            base.Awake();

            headerLabel.text = Registry.localization.GetText("Group_EnablePassword");

            passwordInput.SetText(string.Empty, true);
            passwordConfirmInput.SetText(string.Empty, true);
            passwordInput.SetPlaceHolderText(Registry.localization.GetText("Settings_EnterPassword"));
            passwordConfirmInput.SetPlaceHolderText(Registry.localization.GetText("Settings_ConfirmPassword"));
            passwordInput.SetCharacterLimit(PASSWORD_MIN_LENGTH, PASSWORD_MAX_LENGTH);
            passwordConfirmInput.SetCharacterLimit(PASSWORD_MIN_LENGTH, PASSWORD_MAX_LENGTH);
        }

        private void OnEnable()
        {
            toggleButton.onValueChanged.AddListener(OnToggleValueChange);
            passwordInput.onSettingsUpdate.AddListener(OnPasswordUpdate);
            // Both inputs share one character filter. Each handler is paired with a removal in
            // OnDisable, so a disabled view does not react and is not subscribed twice when
            // re-enabled.
            passwordInput.InputField.onValidateInput += OnPasswordValidate;
            passwordConfirmInput.onSettingsUpdate.AddListener(OnConfirmPasswordUpdate);
            passwordConfirmInput.InputField.onValidateInput += OnPasswordValidate;
        }

        private void OnDisable()
        {
            toggleButton.onValueChanged.RemoveListener(OnToggleValueChange);
            passwordInput.onSettingsUpdate.RemoveListener(OnPasswordUpdate);
            passwordInput.InputField.onValidateInput -= OnPasswordValidate;
            passwordConfirmInput.onSettingsUpdate.RemoveListener(OnConfirmPasswordUpdate);
            passwordConfirmInput.InputField.onValidateInput -= OnPasswordValidate;
        }

        [Serializable]
        public class ValueChangeEvent : UnityEvent<bool> { }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns true at once when the password is off. Otherwise only the first failing check
        /// sets an error, in this order: password length, confirmation length, then the match with
        /// _password. For example, a 4-character password flags the first input, and the
        /// confirmation is not examined.
        /// </summary>
        public bool IsValid()
        {
            bool isValid = true;
            string password = passwordInput.GetText();
            string confirmPassword = passwordConfirmInput.GetText();

            if (_isEnabled) {
                if (password.Length < PASSWORD_MIN_LENGTH
                    || password.Length > PASSWORD_MAX_LENGTH) {
                    passwordInput.SetErrorMessage(string.Format(
                        Registry.localization.GetText("General_LengthRangeMsg"),
                        PASSWORD_MIN_LENGTH, PASSWORD_MAX_LENGTH));

                    isValid = false;
                } else if (confirmPassword.Length < PASSWORD_MIN_LENGTH
                           || confirmPassword.Length > PASSWORD_MAX_LENGTH) {
                    passwordConfirmInput.SetErrorMessage(string.Format(
                                Registry.localization.GetText("General_LengthRangeMsg"),
                                PASSWORD_MIN_LENGTH, PASSWORD_MAX_LENGTH));

                    isValid = false;
                } else if (!confirmPassword.Equals(_password)) {
                    passwordConfirmInput.IsMatched = false;
                    passwordConfirmInput.SetErrorMessage(Registry.localization.GetText("Settings_PasswordsMismatch"));

                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Calls IsValid, so reading the password also shows any error messages. The confirmation's
        /// text is returned because it has already been matched against the first input.
        /// </summary>
        public string GetPassword()
        {
            string password = string.Empty;
            if (_isEnabled && IsValid()) {
                password = passwordConfirmInput.GetText();
            }
            return password;
        }

        private void UpdateView()
        {
            passwordInput.Reset();
            passwordConfirmInput.Reset();

            toggleButton.isOn = _isEnabled;
            passwordInput.gameObject.SetActive(_isEnabled);
            passwordConfirmInput.gameObject.SetActive(_isEnabled);
        }

        private void OnToggleValueChange(bool enable)
        {
            IsEnabled = enable;
        }

        private void OnPasswordUpdate(string password)
        {
            // An out-of-range length only sets an error message, and the value is still stored in
            // _password. Callers therefore need IsValid before using the password.
            _password = password.Trim();
            if (_password.Length < PASSWORD_MIN_LENGTH
                || _password.Length > PASSWORD_MAX_LENGTH) {
                passwordInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LengthRangeMsg"),
                                                            PASSWORD_MIN_LENGTH, PASSWORD_MAX_LENGTH));
            }
        }

        private char OnPasswordValidate(string inputText, int addedCharIndex, char addedChar)
        {
            // In a Unity InputField, returning '\0' from onValidateInput drops the character, so a
            // space is never inserted at any position.
            if (addedChar == ' ') {
                // Restrict character only can be entered.
                addedChar = '\0';
            }

            return addedChar;
        }

        private void OnConfirmPasswordUpdate(string confirmPassword)
        {
            confirmPassword = confirmPassword.Trim();
            // IsMatched is set both ways here, while IsValid only sets it to false. Editing the
            // first input afterwards does not re-run this check; only IsValid catches the new
            // mismatch.
            if (!confirmPassword.Equals(_password)) {
                passwordConfirmInput.IsMatched = false;
                passwordConfirmInput.SetErrorMessage(Registry.localization.GetText("Settings_PasswordsMismatch"));
            } else {
                passwordConfirmInput.IsMatched = true;
            }
        }
    }
}
