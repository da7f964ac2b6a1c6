using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components.Extentions
{
    /// <summary>
    /// A scroll list built from the ICustomScrollRectDataSource on its object or a parent: one object per item, kept in
    /// the content and handed back to the source for reuse when the list is refreshed.
    /// </summary>
    public class CustomScrollRect : ScrollRect
    {
        public static class ListItemType
        {
            public const int NORMAL_CELL = 0;
            public const int ADD_BUTTON_CELL = 1;
        }

        readonly List<GameObject> items = new List<GameObject>();
        readonly List<int> itemTypes = new List<int>();

        Transform Content
        {
            get { return content != null ? (Transform)content : transform; }
        }

        /// <summary>
        /// Asks the source again for every item, reusing each item's object when its type is unchanged.
        /// </summary>
        public void RefreshContent()
        {
            ICustomScrollRectDataSource source = GetComponentInParent<ICustomScrollRectDataSource>();
            int count = source != null ? source.GetItemCount() : 0;
            for (int i = 0; i < count; i++)
            {
                int type = source.GetItemType(i);
                GameObject reused = i < items.Count && items[i] != null && itemTypes[i] == type ? items[i] : null;
                if (i < items.Count && reused == null)
                {
                    Drop(items[i]);
                }

                GameObject item = source.GetListItem(i, type, reused);
                item.transform.SetParent(Content, false);
                item.SetActive(true);
                if (i < items.Count)
                {
                    items[i] = item;
                    itemTypes[i] = type;
                }
                else
                {
                    items.Add(item);
                    itemTypes.Add(type);
                }
            }

            for (int i = items.Count - 1; i >= count; i--)
            {
                Drop(items[i]);
                items.RemoveAt(i);
                itemTypes.RemoveAt(i);
            }
        }

        /// <summary>
        /// Drops every item's object and builds the list anew.
        /// </summary>
        public void RebuildContent()
        {
            items.ForEach(Drop);
            items.Clear();
            itemTypes.Clear();
            RefreshContent();
        }

        static void Drop(GameObject item)
        {
            if (item != null)
            {
                item.SetActive(false);
                Destroy(item);
            }
        }

        /// <summary>
        /// Scrolls so that the item at the index is in view (0 at the top).
        /// </summary>
        public void GoToListItem(int index)
        {
            verticalNormalizedPosition = items.Count > 1 ? 1f - Mathf.Clamp01((float)index / (items.Count - 1)) : 1f;
        }
    }
}
