/*
 * Fills one shared alert with a title, message, optional input and button labels, then pops it up.
 * Each public popup helper reduces to Open, which stores a single pending callback. The button
 * listeners are bound only while the UI is enabled, and both buttons route through Pressed.
 * Pressed clears the callback before hiding, so a second press runs nothing. Popups without input
 * ignore the text and index the callback receives, while InputPopup hands both to the caller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The chat window's alert: a title, a message, an optional input and one or two buttons. A press closes the alert
    /// and then runs that button's action (left is index 0, right index 1).
    /// </summary>
    public class UIAlertView : UITransitableComponent
    {
        [SerializeField] private Text titleLabel;
        [SerializeField] private Text messageLabel;
        [SerializeField] private InputField inputField;
        [SerializeField] private Button leftButton;
        [SerializeField] private Text leftButtonLabel;
        [SerializeField] private Button rightButton;
        [SerializeField] private Text rightButtonLabel;

        /// <summary>
        /// The one callback for the alert now shown; each Open replaces it, so opening a new alert
        /// drops the previous alert's action unrun.
        /// </summary>
        private Action<string, int> _onPressed;

        public override void OnUIEnable()
        {
            base.OnUIEnable();
            leftButton.onClick.AddListener(OnLeftButtonPressed);
            rightButton.onClick.AddListener(OnRightButtonPressed);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();
            leftButton.onClick.RemoveListener(OnLeftButtonPressed);
            rightButton.onClick.RemoveListener(OnRightButtonPressed);
        }

        public void SingleButtonPopup(string title, string message, string buttonTitle, Action action)
        {
            // The left title is null, so only the right button shows, and whatever index arrives
            // runs the single action.
            Open(title, message, null, null, buttonTitle, (text, index) => Run(action));
        }

        public void TwoButtonPopup(string title, string message, string leftTitle, Action leftAction, string rightTitle, Action rightAction)
        {
            // Index 0 is the left button and any other index the right one.
            Open(title, message, null, leftTitle, rightTitle, (text, index) => Run(index == 0 ? leftAction : rightAction));
        }

        public void InputPopup(string title, string placeholder, bool isPassword, string leftTitle, string rightTitle, Action<string, int> action)
        {
            // Open never touches the content type, so each input popup sets it here before
            // opening.
            inputField.contentType = isPassword ? InputField.ContentType.Password : InputField.ContentType.Standard;
            Open(title, string.Empty, placeholder, leftTitle, rightTitle, action);
        }

        public void ShowNetworkUnavailablityPopup()
        {
            // A null action means OK only closes the alert.
            SingleButtonPopup(Text("Alert_NetworkTitle"), Text("Alert_NetworkMessage"), Text("General_Ok"), null);
        }

        public void ShowAnonymousUserPopup()
        {
            SingleButtonPopup(Text("Alert_AnonymousTitle"), Text("Alert_AnonymousMessage"), Text("General_Ok"), null);
        }

        static string Text(string key)
        {
            return Registry.localization.GetText(key);
        }

        static void Run(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// A null left title shows one button; a null placeholder shows no input.
        /// </summary>
        void Open(string title, string message, string placeholder, string leftTitle, string rightTitle, Action<string, int> onPressed)
        {
            titleLabel.text = title;
            messageLabel.text = message;
            inputField.gameObject.SetActive(placeholder != null);
            // Cleared on every open so text typed into an earlier input popup is not handed to the
            // next callback.
            inputField.text = string.Empty;
            // The placeholder is set only when it is a Text; any other graphic keeps whatever it
            // shows.
            if (placeholder != null && inputField.placeholder is Text)
            {
                ((Text)inputField.placeholder).text = placeholder;
            }
            leftButton.gameObject.SetActive(leftTitle != null);
            // Blanked when there is no left title, so no title from an earlier two-button alert
            // stays on the hidden button.
            leftButtonLabel.text = leftTitle ?? string.Empty;
            rightButtonLabel.text = rightTitle;
            _onPressed = onPressed;
            Popup();
        }

        void OnLeftButtonPressed()
        {
            Pressed(0);
        }

        void OnRightButtonPressed()
        {
            Pressed(1);
        }

        void Pressed(int index)
        {
            // Clearing the field before the call means a repeated press runs nothing, and an
            // action that opens another alert keeps that alert's new callback.
            Action<string, int> onPressed = _onPressed;
            _onPressed = null;
            Hide(null);
            if (onPressed != null)
            {
                // The text is passed for every button; it is empty for popups without input, since
                // Open cleared it.
                onPressed(inputField.text, index);
            }
        }
    }
}
