/*
 * Feeds a CustomScrollRect with the rooms of one room type, optionally headed by a join cell, and
 * moves rooms with new activity to the top. SetData copies the given rooms, rebuilds the id lookup
 * and refreshes the scroll content one frame later. It also starts a check that runs every second
 * after five seconds. Room events received while enabled reorder or replace entries and mark the
 * list dirty, and the timed check refreshes the scroll content only when something is dirty.
 * Disabling clears the list, the lookup and the timed check, so the list stays empty until SetData
 * runs again.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIGroupsScrollView : UIComponent, ICustomScrollRectDataSource
    {
        [SerializeField]
        private Image background;
        [SerializeField]
        private CustomScrollRect scrollRect;

        /// <summary>
        /// Prefab templates loaded once in Initialize. GetListItem clones them only when the scroll
        /// rect has no object to reuse.
        /// </summary>
        private UIGroupCellView groupCellView;
        private UIGroupJoinCellView groupJoinCellView;

        /// <summary>
        /// Rooms in display order. _dataLookUp maps each RoomId to the same entry, and every change
        /// in this class updates both, so they must be kept in step.
        /// </summary>
        private List<ELVONORoom> _data;
        private Dictionary<string, ELVONORoom> _dataLookUp;
        private ELVONORoomType _roomType;
        private bool _enableJoinCell;
        /// <summary>
        /// Set by the event handlers and cleared by RefreshScrollContent, so many events within one
        /// second cause at most one refresh.
        /// </summary>
        private bool _isDirty;

        public ELVONORoomType RoomType
        {
            get { return _roomType; }
            set { _roomType = value; }
        }

        public bool EnableJoinCell
        {
            get { return _enableJoinCell; }
            set { _enableJoinCell = value; }
        }

        /// <summary>
        /// Invoked with the room behind a pressed normal cell.
        /// </summary>
        public UIGroupsScrollView.GroupSelectedEvent onGroupSeleced;
        public UnityEvent onGroupJoinSelected;

        private const int CELL_HEIGHT = 120;
        #region UIComponent fuctions

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        /// <summary>
        /// Every handler except the history one ends in CheckForChangeInRoom. Each += here has a
        /// matching -= in OnDisable, so handlers do not pile up across enable cycles.
        /// </summary>
        void OnEnable()
        {
            ELVONOEvents.OnCustomAction += OnCustomAction; 
            ELVONOEvents.OnStickerAction += OnStickerAction;
            ELVONOEvents.OnChatMessageAction += OnChatMessageAction;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction += OnJoinRoomRequestAction;
            ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
            ELVONOEvents.OnUpdateRoomNameAction += OnUpdateRoomNameAction;
            ELVONOEvents.OnUpdateRoomSettingsAction += OnUpdateRoomSettingsAction;
            ELVONOEvents.OnUpdateRoomLimitAction += OnUpdateRoomLimitAction;
            ELVONOEvents.OnUpdateRoomAvatarAction += OnUpdateRoomAvatarAction;
            ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction += OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
            ELVONOEvents.OnUpdateProfileAction += OnUpdateProfileAction;
            ELVONOEvents.OnRoomHistoryUpdate += OnRoomHistoryUpdate;
        }

        /// <summary>
        /// Both collections are emptied here. CancelInvoke also stops the repeating
        /// RefreshScrollContent that SetData started.
        /// </summary>
        void OnDisable()
        {
            _data.Clear();
            _dataLookUp.Clear();

            ELVONOEvents.OnCustomAction -= OnCustomAction;
            ELVONOEvents.OnStickerAction -= OnStickerAction;
            ELVONOEvents.OnChatMessageAction -= OnChatMessageAction;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction -= OnJoinRoomRequestAction;
            ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
            ELVONOEvents.OnUpdateRoomNameAction -= OnUpdateRoomNameAction;
            ELVONOEvents.OnUpdateRoomSettingsAction -= OnUpdateRoomSettingsAction;
            ELVONOEvents.OnUpdateRoomLimitAction -= OnUpdateRoomLimitAction;
            ELVONOEvents.OnUpdateRoomAvatarAction -= OnUpdateRoomAvatarAction;
            ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction -= OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
            ELVONOEvents.OnUpdateProfileAction -= OnUpdateProfileAction;
            ELVONOEvents.OnRoomHistoryUpdate -= OnRoomHistoryUpdate;
            CancelInvoke();
        }
        #endregion


        #region Public function
        /// <summary>
        /// When resetScroll is true, the view scrolls back to the first item after the refresh, but
        /// only if the list is not empty.
        /// </summary>
        public void SetData(List<ELVONORoom> rooms, bool resetScroll = true)
        {
            // The caller's list is copied, so later moves, inserts and removals here, and the
            // clearing on disable, leave it as it was.
            _data = new List<ELVONORoom>(rooms);
            // GenerateLookUps uses Dictionary.Add, so two rooms with the same RoomId in the input
            // throw an ArgumentException.
            GenerateLookUps();
            StartCoroutine(LoadRooms(resetScroll));
            // Cancelling first keeps repeated SetData calls from stacking several repeating
            // invokes. The check first runs 5 seconds later and then every 1 second. The strings
            // must match the method name.
            CancelInvoke("RefreshScrollContent");
            InvokeRepeating("RefreshScrollContent", 5f, 1.0f);
        }

        public void UpdateConfiguration(UIGroupsScrollViewConfig config)
        {
            background.UpdateConfiguration(config.background);
        }
        #endregion
        #region Private functions
        /// <summary>
        /// Runs once from Awake, so the collections exist before OnEnable, OnDisable or SetData use
        /// them.
        /// </summary>
        private void Initialize()
        {
            _data = new List<ELVONORoom>();
            _dataLookUp = new Dictionary<string, ELVONORoom>();
            scrollRect.RebuildContent();

            LoadCellPrefab();
        }

        private IEnumerator LoadRooms(bool resetScroll)
        {
            // Waits one frame, so the refresh happens on the next frame rather than inside the
            // SetData call.
            yield return null;
            scrollRect.RefreshContent();

            if (resetScroll && _data.Count > 0)
            {
                scrollRect.StopMovement();
                scrollRect.GoToListItem(0);
            }
        }

        private void GenerateLookUps()
        {
            _dataLookUp.Clear();

            for (int i = 0; i < _data.Count; i++)
            {
                _dataLookUp.Add(_data[i].RoomId, _data[i]);
            }
        }

        /// <summary>
        /// Rooms missing from the lookup are ignored, so an event for an unlisted room never adds
        /// it. A null updatedRoom moves the existing entry; otherwise the new object replaces it in
        /// both collections. For example, the list [A, B, C] and an event for C give [C, A, B]. The
        /// redraw is left to the timed RefreshScrollContent.
        /// </summary>
        private void CheckForChangeInRoom(string roomId, ELVONORoom updatedRoom)
        {
            if (_data == null)
            {
                return;
            }

            ELVONORoom room = null;
            if (_dataLookUp.TryGetValue(roomId, out room))
            {
                _data.Remove(room);
                _data.Insert(0, updatedRoom == null ? room : updatedRoom);
                _dataLookUp[roomId] = updatedRoom == null ? room : updatedRoom;

                _isDirty = true;
            }
        }

        private void LoadCellPrefab()
        {
            groupCellView = Utils.LoadPrefabs<UIGroupCellView>("Widgets/Groups/GroupCellView");
            groupJoinCellView = Utils.LoadPrefabs<UIGroupJoinCellView>("Widgets/Groups/JoinGroupCellView");
        }

        /// <summary>
        /// A room of this view's type is added at the top when the user is joined, kicked or left
        /// and its id is not yet listed. It is removed when the user is invited and it is listed. A
        /// null room, another type or any other status leaves the list unchanged. Unlike event
        /// changes, both branches refresh the scroll content at once.
        /// </summary>
        public void AddorRemoveGroup(ELVONORoom room)
        {
            if (room != null)
            {
                if (room.Type == _roomType &&
                    (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined ||
                    room.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked ||
                    room.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft))
                {
                    if (!_dataLookUp.ContainsKey(room.RoomId))
                    {
                        _dataLookUp.Add(room.RoomId, room);
                        _data.Insert(0, room);
                        scrollRect.RefreshContent();
                    }
                }
                else if (room.Type == _roomType && 
                    room.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited && 
                    _dataLookUp.ContainsKey(room.RoomId))
                {
                    _dataLookUp.Remove(room.RoomId);
                    // Removal is by id, as the list may hold a different object with the same id.
                    _data.RemoveAll(listed => listed.RoomId.Equals(room.RoomId));
                    scrollRect.RefreshContent();
                }
            }
        }
        #region Private event handler
        /// <summary>
        /// index is the rowNumber set in GetListItem, which already leaves out the join cell, so it
        /// indexes _data directly.
        /// </summary>
        private void OnGroupCellPressed(int index)
        {
            if (onGroupSeleced != null)
            {
                onGroupSeleced.Invoke(_data[index]);
            }
        }

        private void OnJoinCellPressed()
        {
            if (onGroupJoinSelected != null)
            {
                onGroupJoinSelected.Invoke();
            }
        }

        /// <summary>
        /// Called only by name from InvokeRepeating. The flag is cleared whether or not a refresh
        /// happened.
        /// </summary>
        private void RefreshScrollContent()
        {
            if (_isDirty)
            {
                scrollRect.RefreshContent();
            }

            _isDirty = false;
        }
        #endregion
        #endregion

        #region CustomScrollrect data source function

        /// <summary>
        /// A non-null obj is a recycled item and is reused; only a null obj is cloned from the
        /// matching prefab. The press handlers are assigned with =, which replaces any handler a
        /// recycled object held. With the join cell enabled, index 0 is the join cell and index n
        /// shows _data[n - 1]. For example, index 3 shows _data[2] with rowNumber 2.
        /// </summary>
        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {
            if (obj == null)
            {
                if (itemType == CustomScrollRect.ListItemType.ADD_BUTTON_CELL)
                {
                    obj = Instantiate(groupJoinCellView.gameObject);
                }
                else
                {
                    obj = Instantiate(groupCellView.gameObject);
                }
            }

            if (itemType == CustomScrollRect.ListItemType.ADD_BUTTON_CELL)
            {
                UIGroupJoinCellView joinCell = obj.GetComponent<UIGroupJoinCellView>();
                joinCell.onCellPressed = OnJoinCellPressed;
            }
            else if(itemType == CustomScrollRect.ListItemType.NORMAL_CELL)
            {
                UIGroupCellView cell = obj.GetComponent<UIGroupCellView>();
                cell.onCellPressed = OnGroupCellPressed;
                cell.rowNumber = _enableJoinCell ? index - 1 : index;
                cell.SetData(_data[_enableJoinCell ? index - 1 : index]);
            }

            return obj;
        }

        /// <summary>
        /// Three rooms with the join cell give 4 items. No rooms with the join cell give 1 item,
        /// the join cell alone.
        /// </summary>
        public int GetItemCount()
        {
            int count = _data.Count;
            if (_enableJoinCell)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Must agree with GetItemCount and GetListItem: index 0 is the join cell only when the
        /// join cell is enabled.
        /// </summary>
        public int GetItemType(int index)
        {
            if (_enableJoinCell)
            {
                if (index == 0)
                {
                    return CustomScrollRect.ListItemType.ADD_BUTTON_CELL;
                }
                else
                {
                    return CustomScrollRect.ListItemType.NORMAL_CELL;
                }
            }
            else
            {
                return CustomScrollRect.ListItemType.NORMAL_CELL;
            }
        }

        #endregion

        #region Elvono Events handler

        /// <summary>
        /// Message, sticker, custom and profile events pass no room, so the listed entry is moved
        /// as it is. The other events pass their room, which replaces the entry.
        /// </summary>
        private void OnChatMessageAction(IFIZZChatMessageAction action)
        {
            CheckForChangeInRoom(action.RoomId, null);
        }

        private void OnStickerAction(IFIZZStickerAction action)
        {
            CheckForChangeInRoom(action.RoomId, null);
        }

        private void OnCustomAction(IFIZZCustomAction action)
        {
            CheckForChangeInRoom(action.RoomId, null);
        }

        private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnJoinRoomRequestAction(IFIZZJoinRequestAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        /// <summary>
        /// Only the room is given here, so its own RoomId is used, and it takes the same
        /// move-to-front path as the other events.
        /// </summary>
        private void OnRoomDeleted(ELVONORoom room)
        {
            CheckForChangeInRoom(room.RoomId, room);
        }

        private void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUpdateRoomLimitAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
        {
            CheckForChangeInRoom(action.RoomId, room);
        }

        private void OnUpdateProfileAction(IFIZZUpdateProfileAction action)
        {
            CheckForChangeInRoom(action.RoomId, null);
        }

        /// <summary>
        /// Marks the list dirty without reordering, so the next timed check refreshes the content
        /// even though no room moved.
        /// </summary>
        private void OnRoomHistoryUpdate(string roomId, ELVONORoom room)
        {
            _isDirty = true;
        }

        #endregion

        #region Supportin classes
        /// <summary>
        /// Serializable, so the event can be set up in the Unity inspector.
        /// </summary>
        [Serializable]
        public class GroupSelectedEvent : UnityEvent<ELVONORoom>
        { }
        #endregion
    }
}
