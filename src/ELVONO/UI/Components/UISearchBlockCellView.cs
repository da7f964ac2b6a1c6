/*
 * Shows one searched user as a row with a single button that blocks or unblocks them through
 * FIZZSDKWrapper. SetData stores the model, fills in the avatar and nick, and picks the button
 * from whether the user is in the blocked relationship list right now. While a request runs, the
 * row sets the parent search view's isChildActionInProcess flag so that other rows refuse to start
 * one. It clears the flag in the callback or when the row is disabled. After a failed request or
 * any relationship change event, Update rebuilds the button a few frames later.
 */
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UISearchBlockCellView : UIComponent
    {
        [SerializeField]
        UnityEngine.UI.Image backgroundImage = null;

        [SerializeField]
        UIAvatar avatar = null;

        [SerializeField]
        TextWithEmoji titleLabel = null;

        [SerializeField]
        UnityEngine.UI.Button actionButton = null;

        [SerializeField]
        UnityEngine.UI.Text actionButtonLabel = null;

        /// <summary>
        /// This is the shared search view, and its isChildActionInProcess flag works as a lock
        /// across rows. When parent is null, the lock is neither checked nor set.
        /// </summary>
        [HideInInspector]
        public UISearchView parent;

        SearchedBlockModel userModel;

        /// <summary>
        /// Counts frames until SetupButtons runs again, and -1 means no rebuild is pending. With a
        /// value of 2, the first two Updates only count down (2 to 1, then 1 to 0), and the third
        /// runs SetupButtons and ends at -1.
        /// </summary>
        int _updateButtonsFrameCount = -1;
        /// <summary>
        /// True only while this row's own request is outstanding, so OnDisable releases the parent
        /// lock only when this row took it.
        /// </summary>
        bool _isActionInProcess;
        public int rowNumber { get; set; }

        void OnEnable()
        {
            ELVONO.Events.ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
        }

        void OnDisable()
        {
            ELVONO.Events.ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            // Drops any pending rebuild and releases the parent's lock when this row holds it, so
            // a row disabled mid-request cannot leave the whole search view locked.
            _updateButtonsFrameCount = -1;

            if (parent != null && _isActionInProcess)
            {
                parent.isChildActionInProcess = false;
            }
        }

        void Update()
        {
            if (_updateButtonsFrameCount != -1)
            {
                if (_updateButtonsFrameCount < 1)
                {
                    SetupButtons();
                }
                _updateButtonsFrameCount--;
            }
        }

        /// <summary>
        /// Builds the row at once; later rebuilds from Update reuse the model stored here.
        /// </summary>
        public void SetData(SearchedBlockModel user)
        {
            userModel = user;
            LoadUI();
            SetupButtons();
        }

        void Initialize()
        {

        }

        void LoadUI()
        {
            avatar.LoadAvatar(userModel.UserProfile.Avatar, true);
            titleLabel.text = userModel.UserProfile.Nick;
        }

        void SetupButtons()
        {
            // The label and handler follow the SDK's current blocked list, not the model's
            // IsBlocked field. Listeners are cleared before one is added, so repeated rebuilds
            // never stack handlers on one click.
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeBlocked))
            {
                actionButton.IsActiveAndEnabled(true);
                actionButtonLabel.SetLocalizedText("unblock");
                actionButton.onClick.RemoveAllListeners();
                actionButton.onClick.AddListener(UnBlockUser);
            }
            else
            {
                actionButton.IsActiveAndEnabled(true);
                actionButtonLabel.SetLocalizedText("block");
                actionButton.onClick.RemoveAllListeners();
                actionButton.onClick.AddListener(BlockUser);
            }
        }

        void BlockUser()
        {
            // While any row holds the shared lock, the click is dropped rather than queued.
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            actionButtonLabel.SetLocalizedText("blocking");
            actionButton.interactable = false;
            if (parent != null)
            {
                parent.isChildActionInProcess = true;
            }
            _isActionInProcess = true;
            FIZZSDKWrapper.BlockUserRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, Models.ELVONOError ackError) {

                // Only a failure schedules a rebuild here, to restore the label and handler. On
                // success, the row waits for the relationship change event to schedule
                // SetupButtons.
                if (ackError != null)
                {
                    _updateButtonsFrameCount = 2;
                }
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
                _isActionInProcess = false;
            });
        }

        void UnBlockUser()
        {
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            actionButtonLabel.SetLocalizedText("unblocking");
            actionButton.interactable = false;
            if (parent != null)
            {
                parent.isChildActionInProcess = true;
            }
            _isActionInProcess = true;
            FIZZSDKWrapper.UnBlockUserRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, Models.ELVONOError ackError) {
                if (ackError != null)
                {
                    _updateButtonsFrameCount = 2;
                }
                if (parent != null)
                {
                    parent.isChildActionInProcess = false;
                }
                _isActionInProcess = false;
            });
        }

        /// <summary>
        /// The change list is not inspected. Any change resets the countdown to 2, so several
        /// events close together still lead to a single rebuild.
        /// </summary>
        void OnRelationshipsChanged(System.Collections.Generic.List<Models.ELVONORelationshipListChange> change)
        {
            _updateButtonsFrameCount = 2;
        }

    }
}
