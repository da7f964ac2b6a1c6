/*
 * Runs the screen for one chat room: a top bar with a title, back and settings buttons, and an
 * embedded chat view bound to an ELVONORoom. SetData must be called first, because OnUIShow and
 * OnUIRefresh reload the room by the stored room id and then rebuild the title, the chat and the
 * error state. While the view is shown it listens to room, profile and relationship events. Each
 * handler that matches the current room, and for membership events the local user, replaces the
 * stored room with the event's copy and reruns CheckRoomSettings. OnUIHide removes every
 * subscription and listener that OnUIShow added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using ELVONO.Events;
using ELVONO.Actions;
using ELVONO.Models;
using ELVONO.Media;
using ELVONO.ELVONOEnum;

namespace ELVONO.UI.Components
{
    public class UIGroupChatView : UITransitableComponent
    {
        [SerializeField]
        UnityEngine.UI.Image topBarBg;
        [SerializeField]
        TextWithEmoji titleLabel;
        [SerializeField]
        Button titleButton;
        [SerializeField]
        Button backButton;
        [SerializeField]
        Button settingsButton;
        [SerializeField]
        UIChatView chatView;

        /// <summary>
        /// The room being shown. It is replaced on show, on refresh and by matching events, and it
        /// must be non-null before OnUIShow because its RoomId is read there.
        /// </summary>
        ELVONORoom data;
        /// <summary>
        /// Set only by LoadTitle for private rooms. It is how the profile handlers and the title
        /// button recognise the other participant, and each of them also checks the room type.
        /// </summary>
        String otherUserId;

        #region public methods

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        /// <summary>
        /// Each event and button subscription here has a matching removal in OnUIHide, so the
        /// handlers stop firing once the view is hidden. The room is then fetched again by id so
        /// that the title, the chat and the notices start from current data.
        /// </summary>
        public override void OnUIShow()
        {
            base.OnUIShow();

            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
            ELVONOEvents.OnRoomActive += OnRoomActive;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
            ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
            ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
            ELVONOEvents.OnUpdateRoomNameAction += OnUpdateRoomNameAction;
            backButton.onClick.AddListener(OnBackButtonPressed);
            titleButton.onClick.AddListener(OnTitleButtonPressed);
            settingsButton.onClick.AddListener(OnSettingsButtonPressed);

            data = FIZZSDKWrapper.GetRoom(data.RoomId);
            LoadTitle();
            LoadChat();

            // This runs last so that the error notice and the settings button reflect the room
            // that was just fetched and bound to the chat view.
            CheckRoomSettings();
        }

        /// <summary>
        /// Removes exactly the handlers added in OnUIShow. The order of removal differs from the
        /// order of addition, and that has no effect.
        /// </summary>
        public override void OnUIHide()
        {
            base.OnUIHide();

            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
            ELVONOEvents.OnRoomActive -= OnRoomActive;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
            ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
            ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            ELVONOEvents.OnUpdateRoomNameAction -= OnUpdateRoomNameAction;
            backButton.onClick.RemoveListener(OnBackButtonPressed);
            titleButton.onClick.RemoveListener(OnTitleButtonPressed);
            settingsButton.onClick.RemoveListener(OnSettingsButtonPressed);
        }

        /// <summary>
        /// Does the same reload as OnUIShow without subscribing again, because the subscriptions
        /// from the show are still in place.
        /// </summary>
        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            data = FIZZSDKWrapper.GetRoom(data.RoomId);
            LoadTitle();
            LoadChat();

            CheckRoomSettings();
        }

        /// <summary>
        /// Only stores the room and clears the chat view. Nothing is loaded until OnUIShow or
        /// OnUIRefresh reads data.RoomId.
        /// </summary>
        public void SetData(ELVONORoom room)
        {
            data = room;
            chatView.Reset();
        }

        /// <summary>
        /// Forwards each sub-config to its widget. The title button gets no configuration here.
        /// </summary>
        public void UpdateConfiguration(UIGroupChatViewConfig config)
        {
            topBarBg.UpdateConfiguration(config.backgroundConfig);
            titleLabel.UpdateConfiguration(config.titleLabel);
            backButton.UpdateConfiguration(config.backButton);
            settingsButton.UpdateConfiguration(config.settingsButton);
            chatView.UpdateConfiguration(config.chatView);
        }

        #endregion

        #region private methods

        void Initialize() 
        {
        }

        /// <summary>
        /// A user room shows its name at once. A private room first shows the loading text, then
        /// the other user's nick if the profile is already cached. Otherwise it requests the
        /// profile with a null callback, and the nick arrives later through OnProfilesFetched. Any
        /// other room type leaves the title unchanged.
        /// </summary>
        void LoadTitle() 
        {
            if (data.Type == ELVONORoomType.RoomTypeUserRoom)
            {
                titleLabel.text = data.Name;
            }
            else if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                titleLabel.text = Registry.localization.GetText("General_Loading");
                otherUserId = data.GetOneToOneRoomOtherUserId();
                ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(otherUserId);
                if (profile != null)
                {
                    titleLabel.text = profile.Nick;
                }
                else
                {
                    FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>() { otherUserId }, null);
                }
            }
        }

        /// <summary>
        /// The flags are set before SetData so the chat view already has action messages and
        /// history fetching enabled when it binds to the room.
        /// </summary>
        void LoadChat() {
            chatView.EnableActionMessages = true;
            chatView.EnableFetchHistory = true;
            chatView.SetData(data);        
        }

        /// <summary>
        /// The cases are checked in priority order: deleted, left or kicked first, then disabled,
        /// then usable. For example, a room that is both deleted and disabled shows the not-member
        /// notice, not the not-active one. The settings button is visible only for usable rooms
        /// that are not private.
        /// </summary>
        void CheckRoomSettings() 
        {
            if (data.IsDeleted || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked)
            {
                chatView.ShowError(Registry.localization.GetText("Group_NotMemberError"));
                settingsButton.gameObject.SetActive(false);
            }
            else if (!data.IsEnabled)
            {
                chatView.ShowError(Registry.localization.GetText("Group_NotActive"));
                settingsButton.gameObject.SetActive(false);
            }
            else
            {
                chatView.HideError();
                if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
                {
                    settingsButton.gameObject.SetActive(false);
                }
                else
                {
                    settingsButton.gameObject.SetActive(true);
                }
                // Relationship checks run only when the room is usable, so a blocked-user notice
                // never replaces a not-member or not-active notice.
                CheckRelationShipSettings();
            }
        }

        /// <summary>
        /// Only private rooms are affected. Calling HideError when the user is not blocked clears
        /// nothing useful here, since CheckRoomSettings has already hidden any earlier notice. The
        /// local otherUserId hides the field of the same name.
        /// </summary>
        void CheckRelationShipSettings() 
        {
            if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                string otherUserId = data.GetOneToOneRoomOtherUserId();
                bool isBlocked = FIZZSDKWrapper.IsUserInRelationshipList(otherUserId, ELVONORelationshipListType.RelationshipListTypeBlocked);
                if (isBlocked)
                {
                    chatView.ShowError(Registry.localization.GetText("General_BlockedThisUser"));
                }
                else 
                {
                    chatView.HideError();
                }
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Marks the messages read before the room data is purged and the chat is reset, then
        /// slides the view out to the right over 0.25 seconds.
        /// </summary>
        void OnBackButtonPressed()
        {
            chatView.MarkAllMessagesAsRead();
            data.Purge();
            chatView.Reset();
            UITransitionSlideOut.Config slideConfig = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(slideConfig);
        }

        /// <summary>
        /// Pushes the settings view onto the router history so that going back returns here.
        /// Nothing happens if no settings view is registered.
        /// </summary>
        void OnSettingsButtonPressed()
        {
            if (FIZZUISDK.Instance.GroupSettingsView != null)
            {
                FIZZUISDK.Instance.GroupSettingsView.SetData(data);
                UITransitionSlideIn.Config slideConfig = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupSettingsView.Show(RouterHistoryMode.pushState, slideConfig);
            }
        }

        /// <summary>
        /// otherUserId is non-empty only after LoadTitle has run for a private room, so for group
        /// rooms a tap on the title does nothing.
        /// </summary>
        void OnTitleButtonPressed()
        {
            if (data.Type == ELVONORoomType.RoomTypePrivateRoom && !String.IsNullOrEmpty(otherUserId) && FIZZUISDK.Instance.ProfileView != null)
            {
                FIZZUISDK.Instance.ProfileView.ShowProfile(otherUserId);
            }
        }

        /// <summary>
        /// Stops at the first profile that matches the other participant. Profiles for other users,
        /// and any batch received while a group room is shown, are ignored.
        /// </summary>
        void OnProfilesFetched(List<ELVONOUserProfile> profiles)
        {
            foreach (ELVONOUserProfile profile in profiles)
            {
                if (data.Type == ELVONORoomType.RoomTypePrivateRoom && profile.UserId.Equals(otherUserId))
                {
                    titleLabel.text = profile.Nick;
                    return;
                }
            }
        }

        void OnUpdateProfile(ELVONOUserProfile userProfile)
        {
            if (data.Type == ELVONORoomType.RoomTypePrivateRoom && userProfile.UserId.Equals(otherUserId))
            {
                titleLabel.text = userProfile.Nick;
            }
        }

        /// <summary>
        /// Like the deletion, leave, kick and join handlers below, this matches on RoomId only and
        /// takes the event's room object as the new state before checking again.
        /// </summary>
        void OnRoomActive(ELVONORoom room) 
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                data = room;
                CheckRoomSettings();
            }
        }

        void OnRoomDeleted(ELVONORoom room) 
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                data = room;
                CheckRoomSettings();
            }
        }

        /// <summary>
        /// Reacts only when the local user is the one leaving, so other members leaving do not
        /// change the notices.
        /// </summary>
        void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId) && action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                data = room;
                CheckRoomSettings();
            }
        }

        /// <summary>
        /// Only an app kick of the local user locks the view. Kicks of other members are ignored
        /// here.
        /// </summary>
        void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId) && action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                data = room;
                CheckRoomSettings();
            }
        }

        /// <summary>
        /// The local user's removal by the app is handled like a leave.
        /// </summary>
        void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId) && action.UserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                data = room;
                CheckRoomSettings();
            }
        }

        /// <summary>
        /// A kick of the local user by a member, matched through KickedUserId and not through
        /// UserId.
        /// </summary>
        void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId) && action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
            {
                data = room;
                CheckRoomSettings();
            }
        }

        /// <summary>
        /// The local user being among the added users makes the room usable again. If that id
        /// appears twice, the check simply runs twice.
        /// </summary>
        void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                foreach (ELVONORoomUserData user in action.AddedUsers)
                {
                    if (user.UserId.Equals(FIZZSDKWrapper.GetUserId()))
                    {
                        data = room;
                        CheckRoomSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the title straight from the action without reloading the room, and only when the
        /// action says the name changed.
        /// </summary>
        void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId) && action.DidUpdateName())
            {
                titleLabel.text = action.Name;
            }
        }

        void OnRelationshipsChanged(List<ELVONORelationshipListChange> changeList)
        {
            // Relationship changes matter only for one-to-one rooms, where a block on the partner
            // shows a notice; the room check runs first so a not-member or not-active notice stays.
            if (data.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                CheckRoomSettings();
            }
        }

        #endregion
    }
}
