/*
 * Shows one user row in a group's invite search, with up to two action buttons that follow the
 * user's status in the room. The row offers invite when the status is none, cancel when the user
 * is invited, accept and reject when the user has a pending join request, and no buttons
 * otherwise. SetData stores the model and builds the buttons; before each build the parent list
 * may hand back an updated model for this row. Each action disables its buttons, takes the
 * parent's shared isChildActionInProcess lock and calls FIZZSDKWrapper. An error schedules a
 * rebuild at once, while success waits for the matching ELVONOEvents action to release the lock
 * and schedule the rebuild through the frame countdown in Update.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Row data for a user found while managing a group: the user's status in the room, the room id
    /// the actions target, and the pending join request that accept and reject need.
    /// </summary>
    public class SearchedGroupInviteModel : SearchedUserModel
    {
        public ELVONORoomUserStatus UserStatus;
        public string RoomId;
        public ELVONOPendingJoinRoomRequestInfo PendingRequest;
    }

    public class UISearchGroupInviteCellView : UIComponent
    {
        public int rowNumber { get; set; }

        [SerializeField] private Image backgroundImage;
        [SerializeField] private UIAvatar avatar;
        [SerializeField] private TextWithEmoji titleLabel;

        [SerializeField] private Button rightActionButton;
        [SerializeField] private Text rightActionButtonLabel;
        [SerializeField] private Button leftActionButton;
        [SerializeField] private Text leftActionButtonLabel;

        /// <summary>
        /// Optional owner list. Its isChildActionInProcess flag is the one lock shared by all rows,
        /// and its GetProcessedModel supplies refreshed row data.
        /// </summary>
        [HideInInspector] public UISearchView parent;

        private SearchedGroupInviteModel userModel;
        /// <summary>
        /// Frame countdown for a deferred SetupActionButton, where -1 is idle. Set to 1, it
        /// rebuilds on the second Update: 1 becomes 0, then at 0 it rebuilds and becomes -1.
        /// </summary>
        private int _updateButtonsFrameCount = -1;

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        private void OnEnable()
        {
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
            ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
        }

        private void OnDisable()
        {
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
            ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
            ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;

            // Disabling cancels a pending rebuild and releases the shared lock whenever a parent
            // is set, whether or not this row took it.
            _updateButtonsFrameCount = -1;
            if (parent != null)
            {
                parent.isChildActionInProcess = false;
            }
        }

        private void Update()
        {
            if (_updateButtonsFrameCount != -1)
            {
                if (_updateButtonsFrameCount < 1)
                {
                    SetupActionButton();
                }
                _updateButtonsFrameCount--;
            }
        }

        /// <summary>
        /// The model must be non-null, because LoadUI reads its UserProfile at once.
        /// </summary>
        public void SetData(SearchedGroupInviteModel model)
        {
            userModel = model;
            LoadUI();
        }

        private void Initialize()
        {
        }

        private void LoadUI()
        {
            avatar.LoadAvatar(userModel.UserProfile.Avatar, true);
            titleLabel.text = userModel.UserProfile.Nick;

            SetupActionButton();
        }

        private void SetupActionButton()
        {
            if(parent != null)
            {
                // Passed by ref, so the parent can replace this row's model with its current copy
                // before the status is read. rowNumber must match the row the parent holds.
                parent.GetProcessedModel(rowNumber, ref userModel);
            }

            if(userModel.UserStatus == ELVONORoomUserStatus.RoomUserStatusNone)
            {
                rightActionButton.IsActiveAndEnabled(true);
                leftActionButton.IsActiveAndEnabled(false);
                rightActionButtonLabel.text = Registry.localization.GetText("invite");
                // Listeners are cleared before each AddListener because this method runs on every
                // rebuild. Without that, repeated rebuilds would stack handlers and one press
                // would fire several requests.
                rightActionButton.onClick.RemoveAllListeners();
                rightActionButton.onClick.AddListener(SendInvite);
            }
            else if (userModel.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited)
            {
                rightActionButton.IsActiveAndEnabled(true);
                leftActionButton.IsActiveAndEnabled(false);
                rightActionButtonLabel.text = Registry.localization.GetText("cancel");
                rightActionButton.onClick.RemoveAllListeners();
                rightActionButton.onClick.AddListener(CancelInvite);
            }
            else if(userModel.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
            {
                rightActionButton.IsActiveAndEnabled(true);
                leftActionButton.IsActiveAndEnabled(true);
                rightActionButtonLabel.text = Registry.localization.GetText("accept");
                leftActionButtonLabel.text = Registry.localization.GetText("reject");
                rightActionButton.onClick.RemoveAllListeners();
                rightActionButton.onClick.AddListener(AcceptRequest);
                leftActionButton.onClick.RemoveAllListeners();
                leftActionButton.onClick.AddListener(RejectRequest);
            }
            else
            {
                // Joined, rejected or any other status shows neither button.
                rightActionButton.IsActiveAndEnabled(false);
                leftActionButton.IsActiveAndEnabled(false);
            }
        }

        /// <summary>
        /// Guards only on the parent lock; with no parent, the only guard is the disabled button.
        /// </summary>
        private void SendInvite()
        {
            if(parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            rightActionButtonLabel.text = Registry.localization.GetText("inviting");
            rightActionButton.interactable = false;
            if(parent != null)
            {
                parent.isChildActionInProcess = true;
            }

            // A success only clears the lock when the matching ELVONOEvents action arrives; on error
            // the lock is cleared here and the buttons are rebuilt.
            FIZZSDKWrapper.SendRoomInviteRequest(userModel.UserProfile.UserId, userModel.RoomId, (request, model, error) =>
            {
                if(error != null)
                {
                    _updateButtonsFrameCount = 1;
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                }
            });
        }

        private void CancelInvite()
        {
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            rightActionButtonLabel.text = Registry.localization.GetText("canceling");
            rightActionButton.interactable = false;
            if (parent != null)
            {
                parent.isChildActionInProcess = true;
            }
            // As with SendInvite, success leaves the button disabled until
            // OnCancelRoomInviteAction matches this user.
            FIZZSDKWrapper.CancelRoomInviteRequest(userModel.UserProfile.UserId, userModel.RoomId, (request, action, error) =>
            {
                if (error != null)
                {
                    _updateButtonsFrameCount = 1;
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                }
            });
        }

        private void AcceptRequest()
        {
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            // Without a pending request the press does nothing and no lock is taken.
            if (userModel.PendingRequest != null)
            {
                rightActionButtonLabel.text = Registry.localization.GetText("accepting");
                rightActionButton.interactable = false;
                leftActionButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }

                // On success, the lock is released by OnJoinRoomAction when this user appears
                // among the added users.
                FIZZSDKWrapper.AcceptPendingJoinRoomRequest(userModel.PendingRequest, (req, err) => {
                    if (err != null)
                    {
                        _updateButtonsFrameCount = 1;
                        if (parent != null)
                        {
                            parent.isChildActionInProcess = false;
                        }
                    }
                });
            }
        }

        private void RejectRequest()
        {
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            if (userModel.PendingRequest != null)
            {
                // The reject label goes on the left button, and both buttons are disabled so
                // accept cannot run during the reject.
                leftActionButtonLabel.text = Registry.localization.GetText("rejecting");
                rightActionButton.interactable = false;
                leftActionButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }

                // On success, the lock is released by OnAdminRejectedRequestAction for this user.
                FIZZSDKWrapper.RejectPendingJoinRoomRequest(userModel.PendingRequest, (req, err) => {
                    if (err != null)
                    {
                        _updateButtonsFrameCount = 1;
                        if (parent != null)
                        {
                            parent.isChildActionInProcess = false;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Matches by invited user id only and does not read the room argument. Schedules the same
        /// one-frame-delayed rebuild as the error paths.
        /// </summary>
        private void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
        {
            if (action.InvitedUserId.Equals(userModel.UserProfile.UserId))
            {
                // update is processed
                _updateButtonsFrameCount = 1;
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
            }
        }
        private void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
        {
            if (action.InviteUserId.Equals(userModel.UserProfile.UserId))
            {
                // cancel is processed
                _updateButtonsFrameCount = 1;
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
            }
        }

        private void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
        {
            Debug.Log("OnAdminRejectedRequestAction" + action.RejectedUserId + " UserId " + userModel.UserProfile.UserId);
            if (action.RejectedUserId.Equals(userModel.UserProfile.UserId))
            {
                // reject is processed
                _updateButtonsFrameCount = 1;
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
            }
        }

        private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            // Any added user whose id matches this row's user triggers the refresh and releases
            // the lock.
            if (action.AddedUsers.Exists(userInRoom => userInRoom.UserId.Equals(userModel.UserProfile.UserId)))
            {
                // Join Request is processed
                _updateButtonsFrameCount = 1;
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
            }
        }
    }
}
