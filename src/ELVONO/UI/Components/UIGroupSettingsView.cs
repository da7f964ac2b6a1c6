/*
 * Shows and edits one room's settings (avatar, name, privacy type, user limit) and offers entry
 * points to its requests, members and password screens, plus leave or delete. The room model is
 * handed in through SetData, then re-read by id from FIZZSDKWrapper each time the view is shown or
 * refreshed, and LoadUI fills every control from it. Edits go out as wrapper requests whose
 * callbacks only roll the control back on error; the accepted value arrives later through the
 * static ELVONOEvents handlers, which update the control and replace the stored room. Membership
 * events only refresh the member count, while delete, kick or leave of the current user slide the
 * view out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ELVONO.UI.Core;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Owner-only controls are enabled or hidden per show, so a non-owner sees the same settings
    /// read-only with a leave button instead of delete.
    /// </summary>
    public class UIGroupSettingsView : UITransitableComponent
    {
        [SerializeField]
        Image backgroundImage;
        [SerializeField]
        Image headerBackgroundImage;
        [SerializeField]
        Text titleLabel;
        [SerializeField]
        Button backButton;
        [SerializeField]
        UIAvatar avatar;
        [SerializeField]
        Button changeAvatarButton;
        [SerializeField]
        ScrollRect detailsContainer;
        [SerializeField]
        UIUpdateSettingsInput nameSettingsInput;
        [SerializeField]
        Dropdown typeSettingsInput;
        [SerializeField]
        UIUpdateSettingsInput limitSettingsInput;
        [SerializeField]
        Button passwordButton;
        [SerializeField]
        Button requestButton;
        [SerializeField]
        Button membersButton;
        [SerializeField]
        Text membersCountText;

        [SerializeField]
        Button leaveButton;
        [SerializeField]
        Button deleteButton;

        [SerializeField]
        Text userLimitLabel;

        /// <summary>
        /// Shared selection screen taken from FIZZUISDK in Initialize; it may be null, and each use
        /// checks for that.
        /// </summary>
        UIAvatarSelectionView avatarSelectionView;
        /// <summary>
        /// Current room model; it must be set through SetData before the view is shown, since
        /// OnUIShow and OnUIRefresh dereference it to look the room up again by id.
        /// </summary>
        ELVONORoom data = null;
        /// <summary>
        /// Set once a confirmed leave or delete request is sent; while set, the requests, members,
        /// password, leave and delete buttons do nothing.
        /// </summary>
        bool isActionInProcess;
        /// <summary>
        /// Localized dropdown labels in dropdown index order; the settings event handler and the
        /// privacy rollback index into this list, so it must stay in the order
        /// GetRoomTypeForCurrentSetting returns.
        /// </summary>
        List<string> roomTypeOptions = new List<string>();
        /// <summary>
        /// Name length bounds, inclusive: a trimmed name of 3 to 20 characters passes
        /// OnUpdateName's check.
        /// </summary>
        const int NAME_MIN_LENGTH = 3;
        const int NAME_MAX_LENGTH = 20;

        #region MonoBehaviour Method
        protected override void Awake()
        {
            base.Awake();
            // One-time setup of static labels and the name length limit; room-specific content
            // waits for OnUIShow.
            Initialize();
        }

        public override void OnEnable()
        {
            base.OnEnable();

            // Every subscription here has a matching removal in OnDisable. The static ELVONOEvents
            // would otherwise keep calling a disabled view.
            backButton.onClick.AddListener(OnBackButtonPressed);
            changeAvatarButton.onClick.AddListener(OnChangeAvatarPressed);
            nameSettingsInput.onSettingsUpdate.AddListener(OnUpdateName);
            typeSettingsInput.onValueChanged.AddListener(OnTypeChange);
            limitSettingsInput.onSettingsUpdate.AddListener(OnUpdateLimit);

            requestButton.onClick.AddListener(OnRequestsButtonPressed);
            membersButton.onClick.AddListener(OnMembersButtonPressed);
            passwordButton.onClick.AddListener(OnPasswordButtonPressed);

            leaveButton.onClick.AddListener(OnLeaveButtonPressed);
            deleteButton.onClick.AddListener(OnDeleteButtonPressed);

            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnKickUserAction += OnKickUserAction;
            ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
            ELVONOEvents.OnMemberListAvailable += OnMemberListAvailable;
            ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction += OnJoinRoomRequestAction;
            ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
            ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction += OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
            ELVONOEvents.OnUpdateRoomAvatarAction += OnUpdateRoomAvatarAction;
            ELVONOEvents.OnUpdateRoomLimitAction += OnUpdateRoomLimitAction;
            ELVONOEvents.OnUpdateRoomNameAction += OnUpdateRoomNameAction;
            ELVONOEvents.OnUpdateRoomPasswordAction += OnUpdateRoomPasswordAction;
            ELVONOEvents.OnUpdateRoomSettingsAction += OnUpdateRoomSettingsAction;
        }

        public override void OnDisable()
        {
            base.OnDisable();

            // Removals mirror the additions in OnEnable one for one, so an enable/disable cycle
            // leaves no duplicate listeners.
            backButton.onClick.RemoveListener(OnBackButtonPressed);
            changeAvatarButton.onClick.RemoveListener(OnChangeAvatarPressed);
            nameSettingsInput.onSettingsUpdate.RemoveListener(OnUpdateName);
            typeSettingsInput.onValueChanged.RemoveListener(OnTypeChange);
            limitSettingsInput.onSettingsUpdate.RemoveListener(OnUpdateLimit);

            requestButton.onClick.RemoveListener(OnRequestsButtonPressed);
            membersButton.onClick.RemoveListener(OnMembersButtonPressed);
            passwordButton.onClick.RemoveListener(OnPasswordButtonPressed);

            leaveButton.onClick.RemoveListener(OnLeaveButtonPressed);
            deleteButton.onClick.RemoveListener(OnDeleteButtonPressed);

            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnKickUserAction -= OnKickUserAction;
            ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
            ELVONOEvents.OnMemberListAvailable -= OnMemberListAvailable;
            ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
            ELVONOEvents.OnJoinRoomRequestAction -= OnJoinRoomRequestAction;
            ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
            ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
            ELVONOEvents.OnUserCanceledRequestAction -= OnUserCanceledRequestAction;
            ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
            ELVONOEvents.OnUpdateRoomAvatarAction -= OnUpdateRoomAvatarAction;
            ELVONOEvents.OnUpdateRoomLimitAction -= OnUpdateRoomLimitAction;
            ELVONOEvents.OnUpdateRoomNameAction -= OnUpdateRoomNameAction;
            ELVONOEvents.OnUpdateRoomPasswordAction -= OnUpdateRoomPasswordAction;
            ELVONOEvents.OnUpdateRoomSettingsAction -= OnUpdateRoomSettingsAction;
        }
        #endregion

        #region UITransitableComponent Method
        public override void OnUIShow()
        {
            base.OnUIShow();
            // The room is re-read by id so the screen starts from the wrapper's latest copy rather
            // than whatever SetData was given earlier.
            data = FIZZSDKWrapper.GetRoom(data.RoomId);
            LoadUI();
            // Runs after LoadUI, so a room that is already deleted, left or kicked is drawn and
            // then slid straight out.
            CheckRoomSettings();
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            // Clearing the flag here is what re-enables the action buttons after a successful
            // leave or delete, whose request callbacks never clear it themselves.
            ResetUI();
            isActionInProcess = false;
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            data = FIZZSDKWrapper.GetRoom(data.RoomId);

            // Reset clears the dropdown options and the input state before LoadUI rebuilds them
            // from the fresh room; a pending leave or delete keeps its flag.
            ResetUI();
            LoadUI();
            CheckRoomSettings();
        }
        #endregion
        public void SetData(ELVONORoom room)
        {
            // Only stores the room; nothing is drawn until OnUIShow.
            data = room;
        }

        void Initialize()
        {
            // Resolved once; a null result simply disables avatar changing, because
            // RegisterAvatarEvents and OnChangeAvatarPressed both check for it.
            avatarSelectionView = FIZZUISDK.Instance.AvatarSelectionView;
            titleLabel.text = Registry.localization.GetText("Group_TitleSettings");
            leaveButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("Group_LeaveGroup");
            deleteButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("Group_DeleteGroup");
            requestButton.GetComponentInChildren<Text>().text = Registry.localization.GetText("GroupSettings_Requests");
            userLimitLabel.text = Registry.localization.GetText("GroupSettings_UserLimit");
            // Passes the 3 and 20 bounds to the name input; OnUpdateName checks the same bounds
            // again after trimming.
            nameSettingsInput.SetCharacterLimit(NAME_MIN_LENGTH, NAME_MAX_LENGTH);
        }

        void LoadUI()
        {
            // Scrolls the details back to the top on every load.
            detailsContainer.verticalNormalizedPosition = 1.0f;
            // Computed once and reused below; IsUserRoomOwner also requires joined status, so an
            // owner whose status is not joined gets the read-only layout.
            bool isRoomOwner = IsUserRoomOwner();
            changeAvatarButton.gameObject.SetActive(isRoomOwner);
            nameSettingsInput.IsInteractable = isRoomOwner;
            typeSettingsInput.interactable = isRoomOwner;
            limitSettingsInput.IsInteractable = isRoomOwner;

            requestButton.gameObject.SetActive(isRoomOwner);
            // This leave visibility is provisional; SetupDeleteLeaveButtons below sets both leave
            // and delete again from status and deletion.
            leaveButton.gameObject.SetActive(!isRoomOwner);

            membersCountText.text = data.MembersList.Count.ToString();

            // The limit field takes at most three characters, so the longest number that can be
            // typed is 999.
            limitSettingsInput.InputField.characterLimit = NAME_MIN_LENGTH;

            SetupDeleteLeaveButtons();

            // Both invite-only variants count, so the password button is offered whether or not a
            // password is already set.
            bool isRoomInviteSetting = (data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly
                || data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword);

            passwordButton.gameObject.SetActive(isRoomOwner && isRoomInviteSetting);

            avatar.LoadAvatar(data.Avatar, false);
            // The false argument is passed on each programmatic SetText in this class, including
            // the rollbacks and event updates.
            nameSettingsInput.SetText(data.Name, false);
            limitSettingsInput.SetText(data.UserLimit.ToString(), false);
            // Rebuilt on every load because ResetUI and OnUIRefresh clear the dropdown options.
            LoadTypeOptions();
        }

        void ResetUI()
        {
            // Restores placeholders and clears input state; the limit field gets an empty
            // placeholder.
            nameSettingsInput.SetPlaceHolderText(Registry.localization.GetText("Group_EnterName"));
            nameSettingsInput.Reset();

            typeSettingsInput.ClearOptions();

            limitSettingsInput.SetPlaceHolderText(string.Empty);
            limitSettingsInput.Reset();
        }

        void LoadTypeOptions()
        {
            // Labels are fetched again on each load, and the order of the four adds fixes the
            // indices: 0 public, 1 private closed, 2 invite, 3 secret.
            roomTypeOptions.Clear();
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePublic"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePrivateClosed"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypePrivateInvite"));
            roomTypeOptions.Add(Registry.localization.GetText("Group_TypeSecret"));

            typeSettingsInput.ClearOptions();
            typeSettingsInput.AddOptions(roomTypeOptions);
            
            int index = GetRoomTypeForCurrentSetting(data.RoomSettings);

            // Selects the entry for the room's setting; for example a password-protected
            // invite-only room maps to index 2, the same entry as plain invite-only.
            typeSettingsInput.value = index;
            // The caption is written directly as well, from the same index.
            typeSettingsInput.captionText.text = roomTypeOptions[GetRoomTypeForCurrentSetting(data.RoomSettings)];
        }

        void SetupDeleteLeaveButtons()
        {
            // Only a joined member of a room that is not deleted gets either button; exactly one
            // of leave or delete is then shown, by ownership.
            if (data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined && data.IsDeleted == false)
            {
                if (IsUserRoomOwner())
                {
                    leaveButton.gameObject.SetActive(false);
                    deleteButton.gameObject.SetActive(true);
                }
                else
                {
                    leaveButton.gameObject.SetActive(true);
                    deleteButton.gameObject.SetActive(false);
                }
            }
            else
            {
                leaveButton.gameObject.SetActive(false);
                deleteButton.gameObject.SetActive(false);
            }
        }

        bool IsUserRoomOwner()
        {
            // Compares the room's owner id with the signed-in user's id; a matching owner with any
            // status other than joined is not treated as owner here.
            bool isOwner = data.OwnerId.Equals(FIZZSDKWrapper.GetUserId());
            bool isStatusApproved = data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined;
            return isOwner && isStatusApproved;
        }

        #region Avatar Handling
        /// <summary>
        /// Listeners are added only while selection is open and are removed in OnAvatarUIClose, so
        /// avatar callbacks reach this view only between opening and closing the picker.
        /// </summary>
        void RegisterAvatarEvents()
        {
            if (avatarSelectionView != null)
            {
                avatarSelectionView.avatarSelectedEvent.AddListener(OnAvatarSelected);
                avatarSelectionView.avatarUIClosedEvent.AddListener(OnAvatarUIClose);
                avatarSelectionView.avatarUpdatedEvent.AddListener(OnAvatarUpdated);
            }
        }

        void RemoveAvatarEvents()
        {
            if (avatarSelectionView != null)
            {
                avatarSelectionView.avatarSelectedEvent.RemoveListener(OnAvatarSelected);
                avatarSelectionView.avatarUIClosedEvent.RemoveListener(OnAvatarUIClose);
                avatarSelectionView.avatarUpdatedEvent.RemoveListener(OnAvatarUpdated);
            }
        }
        #endregion

        /// <summary>
        /// Maps a privacy setting to its dropdown index; the two invite-only settings share index
        /// 2, and any setting not listed falls back to 0, the public entry.
        /// </summary>
        int GetRoomTypeForCurrentSetting(ELVONORoomPrivacySetting settings)
        {
            switch(settings)
            {
                case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                    return 0;
                case ELVONORoomPrivacySetting.RoomPrivacySettingSecret:
                    return 3;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed:
                    return 1;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                    return 2;
            }
            return 0;
        }
        

        #region Check Room Settings
        void CheckRoomSettings()
        {
            // Deleted, left or kicked all send the user back, since none of them allows editing
            // this room.
            if (data.IsDeleted || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft
                || data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked)
            {
                OnBackButtonPressed();
            }
        }
        #endregion

        #region UIEvents
        void OnBackButtonPressed()
        {
            // Slides the view out to the right over 0.25 seconds; every path that closes this
            // screen goes through here.
            UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            Hide(config);
        }

        void OnChangeAvatarPressed()
        {
            // Listeners are added on every press; removal happens only on the picker's close
            // event.
            RegisterAvatarEvents();
            if(avatarSelectionView != null){
                avatarSelectionView.ShowAvatarSelection(data.Avatar);
            }
        }

        void OnUpdateName(string userName)
        {
            // Trimmed text is written back to the field before validation, so leading or trailing
            // spaces vanish even when the name is rejected.
            userName = userName.Trim();
            nameSettingsInput.SetText(userName, false);

            // Example: "  ab " trims to "ab", length 2, below the minimum of 3, so the error
            // message is shown and no request is sent.
            if (userName.Length < NAME_MIN_LENGTH || userName.Length > NAME_MAX_LENGTH)
            {
                nameSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("Group_NameLimit"),NAME_MIN_LENGTH));
            }
            else if(!data.Name.Equals(userName)){
                FIZZSDKWrapper.UpdateRoomNameRequest(userName, data.RoomId, (ELVONO.Requests.IFIZZActionRequest req, IFIZZRoomSettingsAction act,ELVONOError err) =>
                {
                    if(err != null)
                    {
                        // On a failed request the field returns to the stored name, which is
                        // unchanged until the update event arrives.
                        nameSettingsInput.SetText(data.Name,false);
                    }
                });
            }
        }

        void OnTypeChange(int index)
        {
            // This handler only hides the password button; showing it again is left to
            // OnUpdateRoomSettingsAction once the new setting is confirmed.
            bool shouldShowPassword = index == 2 && IsUserRoomOwner();
            if (!shouldShowPassword)
            {
                passwordButton.gameObject.SetActive(shouldShowPassword);
            }

            
            ELVONORoomPrivacySetting newRoomSettings;
            // Inverse of GetRoomTypeForCurrentSetting; index 2 always yields plain invite-only,
            // and an out-of-range index yields public.
            switch (index)
            {
                case 0:
                    newRoomSettings = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
                    break;
                case 1:
                    newRoomSettings = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed;
                    break;
                case 2:
                    newRoomSettings = ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly;
                    break;
                case 3:
                    newRoomSettings = ELVONORoomPrivacySetting.RoomPrivacySettingSecret;
                    break;
                default:
                    newRoomSettings = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
                    break;
            }

            if(newRoomSettings != data.RoomSettings)
            {
                // Picking the invite entry on a password-protected invite-only room would
                // otherwise downgrade it to plain invite-only, since both show as index 2;
                // returning here keeps the password setting.
                if(newRoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly 
                    && data.RoomSettings == ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword)
                {
                    return;
                }

                FIZZSDKWrapper.UpdateRoomPrivacySettingsRequest(newRoomSettings, data.RoomId, (ELVONO.Requests.IFIZZActionRequest req, IFIZZRoomSettingsAction act, ELVONOError err) =>
                {
                    if(err != null)
                    {
                        // On error only the caption is reset from the stored setting; the
                        // dropdown's selected value is left as the user picked it.
                        typeSettingsInput.captionText.text = roomTypeOptions[GetRoomTypeForCurrentSetting(data.RoomSettings)];
                    }
                });
            }
        }

        void OnUpdateLimit(string limit)
        {
            try
            {
                limit = limit.Trim();
                int memberCount = data.MembersList.Count;
                // Empty, non-numeric or overflowing input becomes 0, which always fails the range
                // check and shows its message.
                int newLimit;
                int.TryParse(limit, out newLimit);
                // The lower bound is the current member count, raised to 2 when the room has one
                // member; for example 5 members give a range of 5 to the app's RoomUserLimit, and
                // 1 member gives 2 to that limit.
                int min = memberCount == 1 ? 2 : memberCount;
                if (newLimit < min || newLimit > FIZZSDKWrapper.GetAppMeta().RoomUserLimit)
                {
                    // The message is formatted with the computed minimum and the app-wide maximum.
                    limitSettingsInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LengthRangeMsg"), min, FIZZSDKWrapper.GetAppMeta().RoomUserLimit));
                }
                else if (newLimit != data.UserLimit)
                {
                    FIZZSDKWrapper.UpdateRoomUserLimitRequest(newLimit, data.RoomId, (ELVONO.Requests.IFIZZActionRequest req, IFIZZRoomSettingsAction act, ELVONOError err) =>
                    {
                        if (err != null)
                        {
                            // On error the field shows the stored limit again.
                            limitSettingsInput.SetText(data.UserLimit.ToString(), false);
                        }
                    });
                }
            }catch(Exception e)
            {
                // Any exception, such as from GetAppMeta, is only logged, and the field keeps the
                // typed text.
                UnityEngine.Debug.Log(e.Message);
            }
        }

        void OnRequestsButtonPressed()
        {
            // Requests open without a slide config, through the requests view's own ShowRequests
            // call.
            if(!isActionInProcess && FIZZUISDK.Instance.GroupRequestsView != null)
            {
                FIZZUISDK.Instance.GroupRequestsView.ShowRequests(data.RoomId);
            }
        }

        void OnMembersButtonPressed()
        {
            if (!isActionInProcess && FIZZUISDK.Instance.GroupMembersView != null)
            {
                // The members screen gets the whole room model and a localized title, then slides
                // in on top with the history pushed.
                FIZZUISDK.Instance.GroupMembersView.SetData(data, Registry.localization.GetText("GroupMembers_Title"));
                UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupMembersView.Show(RouterHistoryMode.pushState, config);
            }
        }

        void OnPasswordButtonPressed()
        {
            if (!isActionInProcess && FIZZUISDK.Instance.GroupPasswordView != null)
            {
                // The password screen only needs the room id.
                FIZZUISDK.Instance.GroupPasswordView.SetData(data.RoomId);
                UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupPasswordView.Show(RouterHistoryMode.pushState, config);
            }
        }

        void OnLeaveButtonPressed()
        {
            // Connectivity is checked before the busy flag, so the offline popup shows even while
            // an action is in progress.
            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

            if (!isActionInProcess)
            {
                 // show confirmation popup
                string cancelButtonText = Registry.localization.GetText("General_No");
                string okButtonText = Registry.localization.GetText("General_Yes");
                string informationTitle = Registry.localization.GetText("General_Note");
                string message = Registry.localization.GetText("Group_LeaveQuestion");
                
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    // The no button has a null callback, so cancelling changes nothing; only the
                    // yes callback sends the request.
                    FIZZUISDK.Instance.AlertView.TwoButtonPopup(informationTitle
                    , message
                    , cancelButtonText
                    , null
                    , okButtonText
                    , () =>
                    {
                        // The flag is set before the request and cleared only on error. On success
                        // the leave event closes the screen, and OnUIHide clears the flag.
                        isActionInProcess = true;
                        FIZZSDKWrapper.LeaveRoomRequest(data.RoomId, (ELVONO.Requests.IFIZZActionRequest request, IFIZZLeaveRoomAction action,ELVONOError error) =>
                        {
                            if(error != null)
                            {
                                isActionInProcess = false;
                            }
                        });
                    });
                }
            }
        }

        void OnDeleteButtonPressed()
        {
            // Same flow as leave: offline popup first, then a confirmation popup, and only the yes
            // answer sets the flag and sends the request.
            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

            if (!isActionInProcess)
            {
                 // show confirmation popup
                string cancelButtonText = Registry.localization.GetText("General_No");
                string okButtonText = Registry.localization.GetText("General_Yes");
                string informationTitle = Registry.localization.GetText("General_Note");
                string message = Registry.localization.GetText("Group_DeleteQuestion");
                
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.TwoButtonPopup(informationTitle
                    , message
                    , cancelButtonText
                    , null
                    , okButtonText
                    , () =>
                    {
                        isActionInProcess = true;
                        // Clearing the flag only on error keeps the buttons blocked after a
                        // successful delete until OnUIHide clears it.
                        FIZZSDKWrapper.DeleteRoomRequest(data.RoomId, (ELVONO.Requests.IFIZZDeleteRoomRequest request, ELVONOError error) =>
                        {
                            if(error != null)
                            {
                                isActionInProcess = false;
                            }
                        });
                    });    
                }
            }
        }
        #endregion

        #region Avatar Events
        void OnAvatarSelected(ELVONO.Models.ELVONOAvatarInfo avatarInfo)
        {
            // Only previews the picked avatar; the request is sent from OnAvatarUpdated.
            avatar.LoadAvatar(avatarInfo, false);
        }

        void OnAvatarUIClose(ELVONO.Models.ELVONOAvatarInfo avatarInfo)
        {
            // Closing the picker drops all three listeners, pairing with RegisterAvatarEvents.
            RemoveAvatarEvents();
        }

        void OnAvatarUpdated(ELVONO.Models.ELVONOAvatarInfo avatarInfo)
        {
            // A request is sent when the room has no avatar yet, or when both old and new URLs are
            // non-empty and differ; for example a new avatar with an empty URL over an existing
            // avatar sends nothing, and the preview is left as is.
            if((avatarInfo != null && data != null && data.Avatar == null) 
            || (avatarInfo != null && data != null && !string.IsNullOrEmpty(avatarInfo.AvatarUrl) && data.Avatar != null && !string.IsNullOrEmpty(data.Avatar.AvatarUrl) && !avatarInfo.AvatarUrl.Equals(data.Avatar.AvatarUrl)))
            {
                FIZZSDKWrapper.UpdateRoomAvatarRequest(avatarInfo, data.RoomId, (ELVONO.Requests.IFIZZActionRequest req, IFIZZRoomSettingsAction act,ELVONOError err) =>
                {
                    if(err != null)
                    {
                        // On error the preview returns to the stored avatar.
                        avatar.LoadAvatar(data.Avatar, false); 
                    }
                });
            }
        }
        #endregion

        #region ELVONOEventListener
        /// <summary>
        /// Reads the count from the stored room, which these event handlers never replace, so it
        /// reflects whatever that model's member list holds.
        /// </summary>
        void UpdateMembersCount()
        {
            membersCountText.text = data.MembersList.Count.ToString();
        }

        #region Kick Events
        void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
        {
            // Every handler below first filters by room id, since the static events carry changes
            // for all rooms.
            if (action.RoomId.Equals(data.RoomId))
            {
                // A kick of the current user closes the view; a kick of anyone else only updates
                // the count.
                if (action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId()))
                {
                    OnBackButtonPressed();
                }
                else
                {
                    UpdateMembersCount();
                }
            }
        }

        void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                // IsSelfAction marks the current user's own leave, which closes the view,
                // including after a confirmed leave from this screen.
                if (action.IsSelfAction)
                {
                    OnBackButtonPressed();
                }
                else
                {
                    UpdateMembersCount();
                }
            }
        }

        void OnRoomDeleted(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                // Deletion closes the view whoever deleted the room.
                OnBackButtonPressed();
            }
        }

        void OnMemberListAvailable(ELVONORoom room)
        {
            if (room.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnJoinRoomRequestAction(IFIZZJoinRequestAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }

        void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
        {
            if (action.RoomId.Equals(data.RoomId))
            {
                UpdateMembersCount();
            }
        }
        #endregion

        #region UpdateSettingsEvents
        void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            // Each settings handler checks both the room id and the matching DidUpdate flag, so
            // one settings event changes only the fields it reports.
            if (data.RoomId.Equals(action.RoomId) && action.DidUpdateAvatar())
            {
                avatar.LoadAvatar(action.Avatar, false);
                // The stored room is replaced with the event's room after the control is updated,
                // so later rollbacks and comparisons use the confirmed value.
                data = updateELVONORoom;
            }
        }

        void OnUpdateRoomLimitAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            if(data.RoomId.Equals(action.RoomId) && action.DidUpdateUserLimit())
            {
                // The limit arrives from the action and is passed straight to SetText without
                // conversion.
                limitSettingsInput.SetText(action.UserLimit, false);
                data = updateELVONORoom;
            }
        }

        void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            if(data.RoomId.Equals(action.RoomId) && action.DidUpdateName())
            {
                nameSettingsInput.SetText(action.Name, false);
                data = updateELVONORoom;
            }
        }

        void OnUpdateRoomPasswordAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            if(data.RoomId.Equals(action.RoomId) && action.DidUpdatePassword())
            {
                // A password change has no control on this screen, so only the stored room is
                // replaced.
                data = updateELVONORoom;
            }
        }

        void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action, ELVONORoom updateELVONORoom)
        {
            if(data.RoomId.Equals(action.RoomId) && action.DidUpdateRoomSettings())
            {
                // The caption follows the confirmed setting; a password-protected invite-only room
                // shows the invite entry.
                int roomIndex = GetRoomTypeForCurrentSetting(action.RoomSettings);
                typeSettingsInput.captionText.text = roomTypeOptions[roomIndex];
                data = updateELVONORoom;

                // The password button is shown only for the invite entry and only for the owner;
                // this is the path that shows it again after OnTypeChange hid it.
                passwordButton.gameObject.SetActive(roomIndex == 2 && IsUserRoomOwner());
            }
        }
        #endregion
        #endregion              
    }
}
