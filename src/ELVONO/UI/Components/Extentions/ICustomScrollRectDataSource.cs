using UnityEngine;

namespace ELVONO.UI.Components.Extentions
{
    /// <summary>
    /// What a CustomScrollRect lists: how many items, the type of each, and each item's object (obj is the item's
    /// object from the last build, of the same type, or null).
    /// </summary>
    public interface ICustomScrollRectDataSource
    {
        GameObject GetListItem(int index, int itemType, GameObject obj);
        int GetItemCount();
        int GetItemType(int index);
    }
}
