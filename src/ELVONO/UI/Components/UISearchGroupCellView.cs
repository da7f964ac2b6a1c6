/*
 * Shows one searched group row with its avatar, name and a single action button. The button's
 * label and whether it can be pressed follow the room's privacy setting and the local user's
 * status in that room. SetData stores the room and builds the default button state. A press routes
 * by privacy setting to a public join, an invite-only request, or a password popup that leads to a
 * password request. While a request runs, the row sets its own flag and the parent list's
 * isChildActionInProcess, so only one row acts at a time. Results arrive via request callbacks and
 * ELVONOEvents, which schedule a delayed rebuild of the default button through a frame countdown
 * read in Update.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UISearchGroupCellView : UIComponent
    {
        public int rowNumber { get; set; }

        [SerializeField] private Image backgroundImage;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private TextWithEmoji titleLabel;
        [SerializeField] private Button actionButton;
        [SerializeField] private Text actionButtonLabel;

        /// <summary>
        /// Optional owner list. When set, its isChildActionInProcess flag is the lock shared by all
        /// rows, and every use in this class checks parent for null first.
        /// </summary>
        public UISearchView parent;

        /// <summary>
        /// Set by SetData. LoadUI, the setup methods and the event handlers dereference it without
        /// a null check; only OnCellPressed tests it for null.
        /// </summary>
        private ELVONOSearchedRoom _room;
        /// <summary>
        /// True from the start of a join request until its callback runs, so this row cannot start
        /// a second request meanwhile.
        /// </summary>
        private bool _isActionInProcess;
        /// <summary>
        /// Frame countdown for a deferred SetupActionButtonDefault, where -1 means idle. Callers
        /// set it to 2, and Update rebuilds on its third run: 2 becomes 1, 1 becomes 0, then at 0
        /// it rebuilds and drops to -1.
        /// </summary>
        private int _updateButtonsDefaultFrameCount = -1;

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        private void OnEnable()
        {
            ELVONOEvents.OnRoomJoined += OnRoomJoined;
            ELVONOEvents.OnJoinRequestUpdated += OnJoinRequestUpdated;
            // These subscriptions are paired with removals in OnDisable, so a hidden or pooled row
            // stops reacting to events and clicks.
            actionButton.onClick.AddListener(OnCellPressed);
        }

        private void OnDisable()
        {
            ELVONOEvents.OnRoomJoined -= OnRoomJoined;
            ELVONOEvents.OnJoinRequestUpdated -= OnJoinRequestUpdated;
            actionButton.onClick.RemoveListener(OnCellPressed);
            // Cancels any pending rebuild so a re-enabled row does not apply a stale refresh.
            _updateButtonsDefaultFrameCount = -1;
            if (parent != null && _isActionInProcess)
            {
                // Releases the list-wide lock here when this row holds it, since a row disabled
                // mid-request could otherwise leave every other row blocked.
                parent.isChildActionInProcess = false;
            }
        }

        private void Update()
        {
            if (_updateButtonsDefaultFrameCount != -1)
            {
                if (_updateButtonsDefaultFrameCount < 1)
                {
                    SetupActionButtonDefault();
                }
                _updateButtonsDefaultFrameCount--;
            }
        }

        /// <summary>
        /// The room must be non-null. This replaces the room and immediately redraws the avatar,
        /// title and button, so a reused cell shows the new room's state.
        /// </summary>
        public void SetData(ELVONOSearchedRoom room)
        {
            _room = room;
            LoadUI();
        }

        private void Initialize()
        {
        }

        private void LoadUI()
        {
            avatar.LoadAvatar(_room.Avatar, true);
            titleLabel.text = _room.Name;

            SetupActionButtonDefault();
        }

        private void SetupActionButtonDefault()
        {
            if (actionButtonLabel == null)
            {
                return;
            }

            // Filled per case from FIZZSDKWrapper.GetRoom. A null result means no local record,
            // and the button keeps that case's base label.
            ELVONORoom localRoom = null;

            // Each case first sets the base label for its privacy setting. It then overrides that
            // to a disabled Joined, or for the invite-only kinds a disabled Requested, when the
            // local room reports that status. Example: an invite-only room whose local status is
            // JoinRequestSent shows Requested and cannot be pressed.
            switch (_room.RoomSettings)
            {
                case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoin");
                    actionButton.interactable = true;
                    localRoom = FIZZSDKWrapper.GetRoom(_room.RoomId);
                    if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                        actionButton.interactable = false;
                    }

                    break;
                // Closed rooms are never pressable; only the label changes if the user has already
                // joined.
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionClosed");
                    actionButton.interactable = false;
                    localRoom = FIZZSDKWrapper.GetRoom(_room.RoomId);
                    if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                        actionButton.interactable = false;
                    }

                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequest");
                    actionButton.interactable = true;
                    localRoom = FIZZSDKWrapper.GetRoom(_room.RoomId);
                    if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                        actionButton.interactable = false;
                    }
                    else if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
                        actionButton.interactable = false;
                    }

                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequest");
                    actionButton.interactable = true;
                    localRoom = FIZZSDKWrapper.GetRoom(_room.RoomId);
                    if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                        actionButton.interactable = false;
                    }
                    else if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
                        actionButton.interactable = false;
                    }

                    break;
                default:
                    // Any other privacy value hides the button entirely.
                    actionButton.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Disabled in-flight label shown while a join or request is pending. PrivateClosed has no
        /// case here and falls to default, but OnCellPressed never starts an action for a closed
        /// room.
        /// </summary>
        private void SetupActionButtonProcessing()
        {
            if (actionButtonLabel == null)
            {
                return;
            }

            switch (_room.RoomSettings)
            {
                case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoining");
                    actionButton.interactable = false;
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequesting");
                    actionButton.interactable = false;
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequesting");
                    actionButton.interactable = false;
                    break;
                default:
                    actionButton.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Post-request labels. A public room shows Joined outright; the invite-only kinds show
        /// Requested unless the local room already reports Joined.
        /// </summary>
        private void SetupActionButtonProcessed()
        {
            if (actionButtonLabel == null)
            {
                return;
            }

            ELVONORoom localRoom = null;

            switch (_room.RoomSettings)
            {
                case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                    actionButton.interactable = false;
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
                    actionButton.interactable = false;
                    localRoom = FIZZSDKWrapper.GetRoom(_room.RoomId);
                    if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                    }

                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                    actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
                    actionButton.interactable = false;
                    localRoom = FIZZSDKWrapper.GetRoom(_room.RoomId);
                    if (localRoom != null && localRoom.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
                    {
                        actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
                    }

                    break;
                default:
                    actionButton.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Password rooms do not send a request at once; they open a popup first. Closed rooms and
        /// any other setting do nothing.
        /// </summary>
        private void OnCellPressed()
        {
            if (_room != null)
            {
                switch (_room.RoomSettings)
                {
                    case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                        JoinPublicRoom();
                        break;
                    case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
                        JoinInviteOnlyRoom();
                        break;
                    case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                        ShowPasswordView();
                        break;
                    default:
                        break;
                }
            }
        }

        private void JoinPublicRoom()
        {
            // Two guards: this row's own flag and the parent's shared flag. A tap on any row is
            // ignored while another row's request is pending.
            if (_isActionInProcess || (parent != null && parent.isChildActionInProcess)) 
            {
                return;
            }

            // A previously rejected request blocks a new attempt and shows a toast instead.
            bool isRejectError = CheckAndShowGroupModRejectError(_room);
            if (isRejectError) 
            {
                return;
            }

            // The button state and both flags are set before the SDK call, so a second tap during
            // the request is ignored.
            SetupActionButtonProcessing();
            if (parent != null)
            {
                parent.isChildActionInProcess = true;
            }
            _isActionInProcess = true;

            FIZZSDKWrapper.JoinRoomPublic(_room.RoomId, (IFIZZJoinRoomRequest request, ELVONOError error) =>
            {
                // Only an error schedules a rebuild here. On success the button keeps its Joining
                // text until OnRoomJoined reports this room and schedules the rebuild.
                if (error != null)
                {
                    _updateButtonsDefaultFrameCount = 2;
                }
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
                _isActionInProcess = false;
            });
        }

        private void JoinInviteOnlyRoom()
        {
            if(_isActionInProcess || (parent != null && parent.isChildActionInProcess))
            {
                return;
            }

            bool isRejecError = CheckAndShowGroupModRejectError(_room);
            if (isRejecError)
            {
                return;
            }

            SetupActionButtonProcessing();
            if (parent != null)
            {
                parent.isChildActionInProcess = true;
            }
            _isActionInProcess = true;

            FIZZSDKWrapper.JoinRoomInviteOnly(_room.RoomId, (IFIZZJoinRoomRequest request, ELVONOError error) =>
            {
                // Unlike the public join, the rebuild is scheduled on success and error alike.
                // SetupActionButtonDefault then reads the local room status to pick Requested,
                // Joined or the plain Request label.
                _updateButtonsDefaultFrameCount = 2;
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
                _isActionInProcess = false;
            });
        }

        /// <summary>
        /// Only opens the popup; the flags are set later, when JoinInviteOnlyRoomPassword actually
        /// sends the request. With no AlertView the press does nothing.
        /// </summary>
        private void ShowPasswordView()
        {
            if(_isActionInProcess || (parent != null && parent.isChildActionInProcess))
            {
                return;
            }

            string okText = Registry.localization.GetText("General_Ok");
            string cancelText = Registry.localization.GetText("General_Cancel");
            string enterPassword = Registry.localization.GetText("Settings_EnterPassword");
            if (FIZZUISDK.Instance.AlertView != null)
            {
                FIZZUISDK.Instance.AlertView.InputPopup(enterPassword, enterPassword, true, cancelText, okText, (text, buttonIndex) =>
                {
                    // Index 1 is taken as confirm, with okText passed after cancelText; any other
                    // index drops the entry.
                    if(buttonIndex == 1)
                    {
                        JoinInviteOnlyRoomPassword(text);
                    }
                });
            }
        }

        /// <summary>
        /// Public entry point that is also the popup's confirm handler, and it checks only this
        /// row's flag. Order: reject check, length check, then the locks, the processing label and
        /// the request.
        /// </summary>
        public void JoinInviteOnlyRoomPassword(string password)
        {
            if(_isActionInProcess)
            {
                return;
            }

            bool isRejecError = CheckAndShowGroupModRejectError(_room);
            if (isRejecError)
            {
                return;
            }

            // A password shorter than 6 characters stops here; the toast shows only when a toast
            // view exists.
            if(password == null || password.Length < 6)
            {
                if(FIZZUISDK.Instance.ToastView != null)
                {
                    FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("Group_PasswordInvalid"));
                }
                return;
            }

            if(parent != null)
            {
                parent.isChildActionInProcess = true;
            }
            _isActionInProcess = true;
            SetupActionButtonProcessing();

            FIZZSDKWrapper.JoinRoomInviteOnlyPassword(_room.RoomId, password, (IFIZZJoinRoomRequest request, ELVONOError error) =>
            {
                _updateButtonsDefaultFrameCount = 2;
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
                _isActionInProcess = false;
            });
        }

        /// <summary>
        /// Returns true only when Utils reports JoinRequestRejected for this room, after showing a
        /// toast if a toast view exists. Every other status returns false and lets the caller go
        /// ahead.
        /// </summary>
        private bool CheckAndShowGroupModRejectError(ELVONOSearchedRoom room)
        {
            ELVONORoomUserStatus userStatus = Utils.GetUserStatusForSearchedRoom(room);

            if(userStatus != ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected)
            {
                return false;
            }

            string toastStr = Registry.localization.GetText("JoinRoomRequest_RoomJoinRequestDeclined");
            if (FIZZUISDK.Instance.ToastView != null)
            {
                FIZZUISDK.Instance.ToastView.Show(toastStr);
            }

            return true;
        }

        private void OnRoomJoined(ELVONORoom room)
        {
            // Any joined-room event for this room id schedules a rebuild, which then reads the
            // local status and shows Joined.
            if (room.RoomId.Equals(_room.RoomId))
            {
                _updateButtonsDefaultFrameCount = 2;
            }
        }

        private void OnJoinRequestUpdated(ELVONORoom room)
        {
            if (room.RoomId == _room.RoomId)
            {
                // Only a rejection is acted on here. The room name is formatted into the toast
                // text, and the rebuild recomputes the label from the local status.
                if (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected)
                {
                    if (FIZZUISDK.Instance.ToastView != null)
                    {
                        FIZZUISDK.Instance.ToastView.Show(string.Format(Registry.localization.GetText("Requests_RequestRejectedByOwnerMessage"), room.Name));
                    }
                    _updateButtonsDefaultFrameCount = 2;
                }
            }
        }
    }
}
