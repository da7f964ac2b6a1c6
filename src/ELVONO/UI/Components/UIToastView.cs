using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// A short notice over the chat window that goes by itself after a few seconds.
    /// </summary>
    public class UIToastView : UIComponent
    {
        const float SHOW_SECONDS = 2.5f;

        [SerializeField] private Text messageLabel;

        public void Show(string message)
        {
            messageLabel.text = message;
            gameObject.SetActive(true);
            CancelInvoke("Dismiss");
            Invoke("Dismiss", SHOW_SECONDS);
        }

        void Dismiss()
        {
            gameObject.SetActive(false);
        }
    }
}
