using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// A row of tabs made from a tab template (a Button with a Text below it); pressing a tab selects it and tells
    /// onBarItemPressed.
    /// </summary>
    public class UIButtonBar : UIComponent
    {
        [System.Serializable]
        public class BarItemPressedEvent : UnityEvent<UIButtonBarItemModel> { }

        [SerializeField]
        private Button tabTemplate;

        public BarItemPressedEvent onBarItemPressed = new BarItemPressedEvent();

        private readonly List<Button> _tabs = new List<Button>();

        /// <summary>
        /// Builds the tabs and selects the one whose data is selectedData (the first if none is); unless silent, the
        /// selection is told as a press.
        /// </summary>
        public void SetupTabs(List<UIButtonBarItemModel> items, string selectedData, bool silent)
        {
            foreach (Button tab in _tabs)
            {
                tab.gameObject.SetActive(false);
                Destroy(tab.gameObject);
            }
            _tabs.Clear();
            tabTemplate.gameObject.SetActive(false);

            UIButtonBarItemModel selected = items.Count > 0 ? items[0] : null;
            foreach (UIButtonBarItemModel item in items)
            {
                UIButtonBarItemModel model = item;
                Button tab = Instantiate(tabTemplate.gameObject, tabTemplate.transform.parent).GetComponent<Button>();
                tab.name = "tab " + model.data;
                tab.GetComponentInChildren<Text>(true).text = model.text;
                tab.onClick.AddListener(() => onBarItemPressed.Invoke(model));
                tab.gameObject.SetActive(true);
                _tabs.Add(tab);
                if (model.data == selectedData)
                {
                    selected = model;
                }
            }

            if (!silent && selected != null)
            {
                onBarItemPressed.Invoke(selected);
            }
        }
    }
}
