/*
 * Displays one room in a room list: its title and avatar, the latest activity text and time, and
 * an unread marker. SetData stores the room and LoadUI fills every part. A private room shows the
 * other member's profile, taken from the cache or requested and then applied when
 * OnProfilesFetched reports it. While enabled, the cell listens for fetched profiles and room
 * history updates, and refreshes the activity labels for its own room. A press reports rowNumber
 * through onCellPressed.
 */
using System;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using ELVONO.Events;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    internal class UIGroupCellView : UIComponent
    {
        #region Public Variables

        [SerializeField] Image background;
        [SerializeField] UIAvatar avatar;
        [SerializeField] TextWithEmoji titleLabel;
        [SerializeField] Text lastActivityLabel;
        [SerializeField] Text lastActivityTimeLabel;
        [SerializeField] RectTransform unreadCountNode;
        [SerializeField] Text unreadCountLabel;
        /// <summary>
        /// Receives rowNumber when the cell's button is pressed, so the owner can map the press
        /// back to its row.
        /// </summary>
        public Action<int> onCellPressed;
        #endregion

        #region Private Varibales

        private Button _button;
        private ELVONORoom _data;
        /// <summary>
        /// Set only for private rooms; OnProfilesFetched matches fetched profiles against it, so a
        /// null value matches none of them.
        /// </summary>
        string _otherUserId;

        #endregion

        #region Getter & Setter

        /// <summary>
        /// Row index assigned by the owning list and passed unchanged to onCellPressed.
        /// </summary>
        public int rowNumber { get; set; }

        #endregion

        #region Unity Methods

        protected override void Awake()
        {
            base.Awake();

            // Cached here because OnEnable, which runs after Awake, adds the click listener to it.
            _button = gameObject.GetComponent<Button>();
        }

        /// <summary>
        /// Each subscription here is undone in OnDisable, so a disabled cell takes no events and
        /// re-enabling does not add the handlers twice.
        /// </summary>
        private void OnEnable()
        {
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnRoomHistoryUpdate += OnRoomHistoryUpdate;
            
            _button.onClick.AddListener(OnCellPressed);
        }

        private void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnRoomHistoryUpdate -= OnRoomHistoryUpdate;
            
            _button.onClick.RemoveListener(OnCellPressed);
        }

        #endregion

        #region Public Methods

        public void SetData(ELVONORoom data)
        {
            _data = data;
            LoadUI();
        }

        /// <summary>
        /// Styles the background, avatar, title and both activity labels; the unread badge is not
        /// restyled here.
        /// </summary>
        public void UpdateConfiguration(UIGroupCellViewConfig config)
        {
            background.UpdateConfiguration(config.background);
            avatar.UpdateConfiguration(config.avatar);
            titleLabel.UpdateConfiguration(config.titleLabel);
            lastActivityLabel.UpdateConfiguration(config.lastActivityLabel);
            lastActivityTimeLabel.UpdateConfiguration(config.lastActivityTimeLabel);
            
        }

        #endregion

        #region Private Methods

        void LoadUI()
        {
            if (_data != null)
            {
                // In a private room the title is the other member's nick; the loading text stays
                // until a cached or fetched profile replaces it.
                if (_data.Type == ELVONORoomType.RoomTypePrivateRoom)
                {
                    titleLabel.text = Registry.localization.GetText("General_Loading");
                    _otherUserId = Utils.GetOneToOneRoomOtherUserId(_data);
                    ELVONOUserProfile userProfile = FIZZSDKWrapper.GetProfile(_otherUserId);
                    if (userProfile != null)
                    {
                        titleLabel.text = userProfile.Nick;
                        avatar.LoadAvatar(userProfile.Avatar);
                    }
                    else
                    {
                        // With no cached profile, a request is sent, and OnProfilesFetched fills
                        // the title and avatar when the result arrives.
                        FIZZSDKWrapper.FetchUserProfilesRequest(new System.Collections.Generic.List<string> {_otherUserId});
                    }
                  
                }
                else
                {
                    // A row reused from a private room no longer takes that user's profile.
                    _otherUserId = null;
                    titleLabel.text = _data.Name;
                    avatar.LoadAvatar(_data.Avatar);
                }

                updateRoomDetails();
                // Rooms that are deleted, or that the user was kicked from or left, show no unread
                // badge; otherwise the badge shows only whether unread actions exist, with its
                // count text emptied.
                if (_data.IsDeleted || _data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked ||
                    _data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft)
                {
                    unreadCountNode.gameObject.SetActive(false);
                }
                else
                {
                    unreadCountNode.gameObject.SetActive(_data.IsUnreadActionsExist);
                    unreadCountLabel.text = string.Empty;
                }
             
            }
        }

        /// <summary>
        /// Writes the activity labels from _data's state; statuses other than deleted, kicked, left
        /// or joined leave both labels with their previous text.
        /// </summary>
        void updateRoomDetails()
        {
            if (_data.IsDeleted || _data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked || _data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft)
            {
                string localizedString = _data.IsDeleted ? Registry.localization.GetText("Group Deleted") : Registry.localization.GetText("You Left");
                // Kicked takes precedence: a deleted room whose user status is kicked shows "You
                // Got Kicked", a deleted room otherwise shows "Group Deleted", and a room that was
                // left but not deleted shows "You Left".
                localizedString = _data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked ? Registry.localization.GetText("You Got Kicked") : localizedString;

                lastActivityLabel.text = localizedString;
                lastActivityTimeLabel.text = string.Empty;

            }
            else if (_data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                // Joined rooms show the latest action's text and formatted time, or "..." with no
                // time when there is no action yet.
                var action = _data.LatestAction;
                if (action != null)
                {
                    lastActivityLabel.text = Utils.GetActionToString(action);
                    lastActivityTimeLabel.text =
                        Utils.GetFormattedTimeForUnixTimeStamp(action.UnixTimeStamp);
                }
                else
                {
                    lastActivityLabel.text = "...";
                    lastActivityTimeLabel.text = string.Empty;
                }
            }
        }

        private void OnCellPressed()
        {
            onCellPressed?.Invoke(rowNumber);
        }
        
        /// <summary>
        /// Applies a name change only for this cell's room and only when the action changed the
        /// name, then keeps the updated room as _data.
        /// </summary>
        private void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom updatedELVONORoom)
        {
            if (action.RoomId.Equals(_data.RoomId) && action.DidUpdateName())
            {
                titleLabel.text = action.Name;
                _data = updatedELVONORoom;
            }
        }

        /// <summary>
        /// Same check as the name handler, applied to avatar changes.
        /// </summary>
        private void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action, ELVONORoom updatedELVONORoom)
        {
            if (action.RoomId.Equals(_data.RoomId) && action.DidUpdateAvatar())
            {
                avatar.LoadAvatar(action.Avatar);
                _data = updatedELVONORoom;
            }
        }

        /// <summary>
        /// Replacing _data before updateRoomDetails lets the labels reflect the room's new user
        /// status, such as kicked.
        /// </summary>
        private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(_data.RoomId))
            {
                _data = room;
                updateRoomDetails();
            }
        }

        /// <summary>
        /// Swaps in the deleted room so updateRoomDetails shows the deleted text for this cell's
        /// room.
        /// </summary>
        private void OnRoomDeleted(ELVONORoom room)
        {
            if (room.RoomId.Equals(_data.RoomId))
            {
                _data = room;
                updateRoomDetails();
            }
        }

        /// <summary>
        /// Stops at the first profile whose id equals _otherUserId; for group rooms _otherUserId is
        /// null and no profile matches.
        /// </summary>
        void OnProfilesFetched(System.Collections.Generic.List<ELVONOUserProfile> profiles)
        {
            foreach (var profile in profiles)
            {
                if (profile.UserId.Equals(_otherUserId))
                {
                    titleLabel.text = profile.Nick;
                    avatar.LoadAvatar(profile.Avatar);
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes the title and avatar only when this is a private room and the changed profile
        /// belongs to the other member.
        /// </summary>
        void OnUpdateProfile(ELVONOUserProfile userProfile)
        {
            if (_data.Type == ELVONORoomType.RoomTypePrivateRoom && userProfile.UserId.Equals(_otherUserId))
            {
                titleLabel.text = userProfile.Nick;
                avatar.LoadAvatar(userProfile.Avatar);
            }
        }
        
        /// <summary>
        /// Re-reads the stored _data rather than the passed room, and assumes SetData has already
        /// set _data.
        /// </summary>
        void OnRoomHistoryUpdate(String roomId, ELVONORoom room)
        {
            if (_data.RoomId.Equals(roomId))
            {
                updateRoomDetails();
            }
        }
        #endregion
    }
}
