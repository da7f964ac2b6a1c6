/*
 * Shows one room's actions in a recycling scroll list, acting as its data source. LoadActions
 * filters the room's action list into _actions, refreshes the list and scrolls to the last row.
 * Chat messages always pass the filter, while other actions pass only when action messages are on
 * and their text form is non-empty. Any history, message, sticker, join, leave, kick or rename
 * event for the shown room reruns LoadActions. These event subscriptions last only while the view
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using ELVONO.UI.Components.Extentions;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// A room's conversation: a row per message (and, with action messages on, per join, leave, kick and settings
    /// change), and the input bar that sends the typed message. An error notice replaces the input bar.
    /// </summary>
    public class UIChatView : UIComponent, ICustomScrollRectDataSource
    {
        [SerializeField] private Image background;
        [SerializeField] private CustomScrollRect scrollRect;
        [SerializeField] private TextWithEmoji messageTemplate;
        [SerializeField] private GameObject inputBar;
        [SerializeField] private InputFieldWithEmoji inputField;
        [SerializeField] private Button sendButton;
        [SerializeField] private Text errorLabel;

        private ELVONORoom _room;
        /// <summary>
        /// The filtered rows; its indexes are the row indexes that GetListItem and GetItemCount
        /// work with.
        /// </summary>
        private readonly List<IFIZZAction> _actions = new List<IFIZZAction>();

        public bool EnableActionMessages { get; set; }

        /// <summary>
        /// When on, SetData asks the service for the room's history too.
        /// </summary>
        public bool EnableFetchHistory { get; set; }

        void OnEnable()
        {
            sendButton.onClick.AddListener(OnSendButtonPressed);
            ELVONOEvents.OnRoomHistoryUpdate += OnRoomHistoryUpdate;
            ELVONOEvents.OnChatMessageAction += OnAction;
            ELVONOEvents.OnStickerAction += OnAction;
            ELVONOEvents.OnJoinRoomAction += OnRoomAction;
            ELVONOEvents.OnLeaveRoomAction += OnRoomAction;
            ELVONOEvents.OnKickUserAction += OnRoomAction;
            ELVONOEvents.OnUpdateRoomNameAction += OnRoomAction;
        }

        void OnDisable()
        {
            sendButton.onClick.RemoveListener(OnSendButtonPressed);
            ELVONOEvents.OnRoomHistoryUpdate -= OnRoomHistoryUpdate;
            ELVONOEvents.OnChatMessageAction -= OnAction;
            ELVONOEvents.OnStickerAction -= OnAction;
            ELVONOEvents.OnJoinRoomAction -= OnRoomAction;
            ELVONOEvents.OnLeaveRoomAction -= OnRoomAction;
            ELVONOEvents.OnKickUserAction -= OnRoomAction;
            ELVONOEvents.OnUpdateRoomNameAction -= OnRoomAction;
        }

        public void SetData(ELVONORoom room)
        {
            _room = room;
            // Set both switches before calling, since this reads EnableFetchHistory and
            // LoadActions reads EnableActionMessages; fetched history arrives later through
            // OnRoomHistoryUpdate, which reloads the rows.
            if (EnableFetchHistory)
            {
                FIZZSDKWrapper.FetchRoomHistory(room.RoomId);
            }
            LoadActions();
        }

        /// <summary>
        /// Forgets the room, its rows and both switches.
        /// </summary>
        public void Reset()
        {
            _room = null;
            EnableActionMessages = false;
            EnableFetchHistory = false;
            inputField.text = string.Empty;
            // With the room cleared, this leaves the list empty and refreshed.
            LoadActions();
        }

        public void UpdateConfiguration(UIChatViewConfig config)
        {
            background.UpdateConfiguration(config.backgroundConfig);
        }

        public void ShowError(string message)
        {
            errorLabel.text = message;
            errorLabel.gameObject.SetActive(true);
            inputBar.SetActive(false);
        }

        public void HideError()
        {
            errorLabel.gameObject.SetActive(false);
            inputBar.SetActive(true);
        }

        public void MarkAllMessagesAsRead()
        {
            // Nothing is sent when no room is set or no row is shown, and only the ids of the
            // filtered rows are included.
            if (_room != null && _actions.Count > 0)
            {
                FIZZSDKWrapper.MarkActionsAsRead(_room.RoomId, _actions.ConvertAll(action => action.ObjectId));
            }
        }

        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {
            if (obj == null)
            {
                // A recycled row is reused as it is; only a null one is cloned from the template.
                obj = Instantiate(messageTemplate.gameObject);
                obj.name = "message";
            }

            IFIZZAction action = _actions[index];
            // Chat messages show as nick, colon, message; other actions use their text form, the
            // same one the filter required to be non-empty.
            obj.GetComponent<TextWithEmoji>().text = action is IFIZZChatMessageAction
                ? action.Nick + ": " + ((IFIZZChatMessageAction)action).Message
                : Utils.GetActionToString(action);
            return obj;
        }

        public int GetItemCount()
        {
            return _actions.Count;
        }

        public int GetItemType(int index)
        {
            return CustomScrollRect.ListItemType.NORMAL_CELL;
        }

        void LoadActions()
        {
            _actions.Clear();
            if (_room != null)
            {
                _actions.AddRange(_room.ActionList.FindAll(action => action is IFIZZChatMessageAction || (EnableActionMessages && Utils.GetActionToString(action).Length > 0)));
            }
            messageTemplate.gameObject.SetActive(false);
            scrollRect.RefreshContent();
            scrollRect.GoToListItem(_actions.Count - 1);
        }

        void OnSendButtonPressed()
        {
            // The text is trimmed, so whitespace-only input sends nothing and leaves the field as
            // typed.
            string message = inputField.text.Trim();
            if (_room == null || message.Length == 0)
            {
                return;
            }

            // The field is cleared before the request, and the sent message is not added here; it
            // appears only when a later event for this room reloads the rows.
            inputField.text = string.Empty;
            FIZZSDKWrapper.ChatMessageSendRequest(message, _room.RoomId, null);
        }

        void OnRoomHistoryUpdate(string roomId, ELVONORoom room)
        {
            OnRoomAction(roomId);
        }

        void OnAction(IFIZZAction action)
        {
            OnRoomAction(action.RoomId);
        }

        /// <summary>
        /// Join, leave, kick and rename events share this signature; the room argument is ignored
        /// and only the action's room id is matched.
        /// </summary>
        void OnRoomAction(IFIZZAction action, ELVONORoom room)
        {
            OnRoomAction(action.RoomId);
        }

        void OnRoomAction(string roomId)
        {
            // Events for any other room, or when no room is set, change nothing.
            if (_room != null && _room.RoomId == roomId)
            {
                LoadActions();
            }
        }
    }
}
