/*
 * Builds a vertical list of option buttons from UIOptionsMenuItem entries by cloning a template
 * button. Each click passes the item's id to the callback given to SetupMenu. Calling SetupMenu
 * again destroys the earlier buttons before building new ones.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace ELVONO.UI.Components
{
    public class UIOptionsMenu : MonoBehaviour
    {
        [SerializeField] private UIOptionsMenuButton botton;

        private Action<string> _callback;
        /// <summary>
        /// The clones made by the last SetupMenu call, kept so that Reset can destroy them.
        /// </summary>
        private List<GameObject> _options;

        void Awake()
        {
            // Created in Awake, so SetupMenu and Reset need Awake to have run first.
            _options = new List<GameObject>();
        }

        public void SetupMenu(List<UIOptionsMenuItem> items, Action<string> callback)
        {
            // Destroys the buttons from an earlier call, so menus do not accumulate.
            Reset();

            _callback = callback;

            foreach (var item in items)
            {
                var optionButton = Instantiate(botton);
                // Instantiate copies the template's active state, so the clone is activated
                // explicitly.
                optionButton.gameObject.SetActive(true);
                // Passing false keeps the clone's local layout values instead of its world
                // position.
                optionButton.transform.SetParent(transform, false);
                optionButton.transform.localScale = Vector3.one;
                optionButton.SetupButton(item.id, item.name, ButtonPressed);
                _options.Add(optionButton.gameObject);
            }
        }

        private void Reset()
        {
            foreach (GameObject option in _options)
            {
                Destroy(option);
            }
            _options.Clear();
        }

        private void ButtonPressed(string action)
        {
            _callback(action);
        }
    }
}
