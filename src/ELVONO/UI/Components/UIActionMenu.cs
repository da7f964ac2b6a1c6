using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// A menu of actions over the chat window: a row per item, made from the item template (a UIActionMenuItem with
    /// its Button); choosing one closes the menu and tells the choice, cancel just closes it.
    /// </summary>
    public class UIActionMenu : UIComponent
    {
        [SerializeField] private Text titleLabel;
        [SerializeField] private UIActionMenuItem itemTemplate;
        [SerializeField] private Button cancelButton;

        private readonly List<GameObject> _items = new List<GameObject>();

        void OnEnable()
        {
            cancelButton.onClick.AddListener(Close);
        }

        void OnDisable()
        {
            cancelButton.onClick.RemoveListener(Close);
        }

        public void Show(string title, List<UIActionMenuItemModel> items, Action<UIActionMenuItemModel> callback)
        {
            Close();
            titleLabel.text = title;
            itemTemplate.gameObject.SetActive(false);
            gameObject.SetActive(true);
            foreach (UIActionMenuItemModel item in items)
            {
                GameObject row = Instantiate(itemTemplate.gameObject, itemTemplate.transform.parent);
                row.name = "action " + item.id;
                row.SetActive(true);
                row.GetComponent<UIActionMenuItem>().SetData(item, chosen =>
                {
                    Close();
                    if (callback != null)
                    {
                        callback(chosen);
                    }
                });
                _items.Add(row);
            }
        }

        void Close()
        {
            foreach (GameObject row in _items)
            {
                row.SetActive(false);
                Destroy(row);
            }
            _items.Clear();
            gameObject.SetActive(false);
        }
    }
}
