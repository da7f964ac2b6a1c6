/*
 * Shows one relationship list (friends, favorite friends or blocked users) in a custom scroll rect
 * and acts as that scroll rect's data source. SetRelationshipType must be called first: it stores
 * the list type, loads the matching cell prefab and fetches the list that GetItemCount and
 * GetListItem then read. While enabled, the view listens to relationship events. When data
 * arrives, or a change touches its own list type, it fetches the list again and refreshes the
 * scroll content. Pressing a row opens that user's profile, or for a blocked user an unblock menu.
 */
namespace ELVONO.UI.Components {
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using ELVONO.Events;
    using ELVONO.Models;
    using ELVONO.UI.Config;
    using ELVONO.UI.Core;
    using ELVONO.UI.Components.Extentions;
    using ELVONO.UI.Data;
    using ELVONO.ELVONOEnum;

    /// <summary>
    /// UI relationship view.
    /// </summary>
    public class UIRelationshipView : UIComponent, ICustomScrollRectDataSource {
        [SerializeField]
        protected Image backgroundImage;

        [SerializeField]
        private CustomScrollRect scrollRect;

        ELVONORelationshipListType relationshipType;
        /// <summary>
        /// Snapshot fetched by LoadUI. GetItemCount and GetListItem index its Users, so it must be
        /// set before the scroll rect asks for rows.
        /// </summary>
        ELVONORelationshipList relationshipList;
        /// <summary>
        /// Prefab template that new rows are cloned from, chosen by LoadResources from
        /// relationshipType.
        /// </summary>
        UIRelationshipCell relationshipCell;

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        void Initialize() {
            LoadResources();
        }

        /// <summary>
        /// Raises the enable event.
        /// </summary>
        public void OnEnable() {
            // Add event listeners
            ELVONOEvents.OnRelationshipsAvailable += OnRelationshipsAvailable;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
        }

        /// <summary>
        /// Raises the disable event.
        /// </summary>
        public void OnDisable() {
            // Remove event listeners
            ELVONOEvents.OnRelationshipsAvailable -= OnRelationshipsAvailable;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
        }

        /// <summary>
        /// Sets the type of the relationship.
        /// </summary>
        /// <param name="relationshipType">Relationship type.</param>
        public void SetRelationshipType(ELVONORelationshipListType relationshipType) {
            this.relationshipType = relationshipType;
            Initialize();
            LoadUI();
        }

        /// <summary>
        /// Loads the resources.
        /// </summary>
        private void LoadResources() {
            // Any type other than these three leaves relationshipCell as it was, either from an
            // earlier call or null.
            switch (relationshipType) {
                case ELVONORelationshipListType.RelationshipListTypeFriends:
                    relationshipCell = Utils.LoadPrefabs<UIRelationshipCell>("Widgets/RelationshipCells/FriendUserCell");
                    break;

                case ELVONORelationshipListType.RelationshipListTypeFavFriends:
                    relationshipCell = Utils.LoadPrefabs<UIRelationshipCell>("Widgets/RelationshipCells/FavoriteFriendUserCell");
                    break;

                case ELVONORelationshipListType.RelationshipListTypeBlocked:
                    relationshipCell = Utils.LoadPrefabs<UIRelationshipCell>("Widgets/RelationshipCells/BlockedUserCell");
                    break;
            }
        }

        /// <summary>
        /// Raises the relationships available event.
        /// </summary>
        protected void OnRelationshipsAvailable() {
            LoadUI();
        }

        /// <summary>
        /// Loads the user interface.
        /// </summary>
        private void LoadUI() {
            // Fetches the whole list again rather than applying individual changes. RefreshContent
            // then makes the scroll rect query this data source for the count and rows anew.
            relationshipList = FIZZSDKWrapper.GetRelationshipList(this.relationshipType);
            scrollRect.RefreshContent();
        }

        /// <summary>
        /// Raises the cell pressed event.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        private void OnCellPressed(string userId) {
            // Blocked lists never open profiles; a press shows the unblock menu instead.
            if (relationshipType == ELVONORelationshipListType.RelationshipListTypeBlocked) {
                HandleBlockedUserClick(userId);
            }
            else if (FIZZUISDK.Instance.ProfileView != null) {
                FIZZUISDK.Instance.ProfileView.ShowProfile(userId);
            }
        }

        /// <summary>
        /// Raises the relationships changed event.
        /// </summary>
        /// <param name="changeSet">Change set.</param>
        protected virtual void OnRelationshipsChanged(List<ELVONORelationshipListChange> changeSet) {
            // LoadUI runs once for each matching entry, so a change set holding two entries for
            // this list type fetches the list twice.
            foreach (ELVONORelationshipListChange change in changeSet) {
                if (change.ListId == relationshipType) 
                {
                    LoadUI();
                }
            }
        }

        /// <summary>
        /// Handles the action button click.
        /// </summary>
        /// <param name="userId">User identifier.</param>
        private void HandleBlockedUserClick(string userId) {
            // A single-entry menu whose item id carries the user id, so the selection callback can
            // unblock selectedItem.id. The menu title is empty and nothing is shown if no
            // ActionMenu exists.
            List<UIActionMenuItemModel> menuItems = new List<UIActionMenuItemModel>();
            menuItems.Add(new UIActionMenuItemModel { id = userId, text = Registry.localization.GetText("Contact_Unblock") });
            if (FIZZUISDK.Instance.ActionMenu != null) {
                FIZZUISDK.Instance.ActionMenu.Show(string.Empty, menuItems, selectedItem => {
                    FIZZSDKWrapper.UnBlockUserRequest(selectedItem.id, null);
                });
            }
        }

        #region UICustomScrollRect delegate methods
        /// <summary>
        /// Reuses obj when the scroll rect passes a recycled row and clones the prefab only when
        /// obj is null. Each call rebinds the row number, profile id and press handler, so a
        /// recycled row shows the user for its new index; for example, index 3 reads
        /// relationshipList.Users[3].
        /// </summary>
        public GameObject GetListItem(int index, int itemType, GameObject obj) {
            if (obj == null) {
                obj = UnityEngine.Object.Instantiate(this.relationshipCell.gameObject);
            }

            UIRelationshipCell cell = obj.GetComponent<UIRelationshipCell>();
            cell.rowNumber = index;

            string profileId = relationshipList.Users[index];
            cell.setProfileId(profileId);
            // Assigned rather than added, so a reused row keeps exactly one press handler.
            cell.OnCellPressed = OnCellPressed;

            return obj;
        }

        public int GetItemCount() {
            return relationshipList.Users.Count;
        }

        /// <summary>
        /// Every row uses the same layout type, 0.
        /// </summary>
        public int GetItemType(int index) {
            return 0;
        }
        #endregion
    }
}
