/*
 * A single option button that shows a label and calls back with its stored id when clicked.
 * UIOptionsMenuItem carries that id and the label text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIOptionsMenuButton : MonoBehaviour
    {
        [SerializeField] private Button button;
        [SerializeField] private Text text;

        private Action<string> _clickEvent;
        private string _id;

        public void SetupButton(string id, string btnText, Action<string> clickEvent)
        {
            _id = id;
            _clickEvent = clickEvent;
            text.text = btnText;
            // The lambda reads `_id` and `_clickEvent` at click time. Each SetupButton call adds
            // one more listener.
            button.onClick.AddListener(() => { _clickEvent(_id); });
        }
    }

    /// <summary>
    /// `id` is passed back on click, and `name` is shown as the label.
    /// </summary>
    public class UIOptionsMenuItem
    {
        public string id;
        public string name;
    }
}
