/*
 * Shows one searched user as a row whose two buttons follow the user's current friend
 * relationship, which is read from FIZZSDKWrapper on every build. SetupButtons picks one of five
 * states: friend (unfriend), received request (accept and reject), sent request (cancel),
 * non-privileged user with no relationship (no buttons), or otherwise add friend. A press checks
 * the relationship again to choose the request. It then takes the parent search view's
 * isChildActionInProcess lock, which the SDK callback releases. A failed request or a relationship
 * change event schedules a rebuild that Update runs a few frames later.
 */
using ELVONO.UI.Core;
using UnityEngine;
using ELVONO.Models;
using System.Collections.Generic;

namespace ELVONO.UI.Components
{
    public class UISearchFriendCellView : UIComponent
    {
        [SerializeField]
        UnityEngine.UI.Image backgroundImage = null;

        [SerializeField]
        UIAvatar avatar = null;

        [SerializeField]
        TextWithEmoji titleLabel = null;

        [SerializeField]
        UnityEngine.UI.Button rightButton = null;

        [SerializeField]
        UnityEngine.UI.Text rightButtonLabel = null;

        [SerializeField]
        UnityEngine.UI.Button leftButton = null;

        [SerializeField]
        UnityEngine.UI.Text leftButtonLabel = null;

        /// <summary>
        /// This shared search view's isChildActionInProcess flag keeps rows from running requests
        /// at the same time. A null parent skips the lock entirely.
        /// </summary>
        public UISearchView parent;

        SearchedFriendModel userModel;

        /// <summary>
        /// Counts frames until the next SetupButtons call, and is -1 when idle. Setting it to 2
        /// rebuilds on the third Update after that: 2 and 1 only count down, and 0 runs
        /// SetupButtons.
        /// </summary>
        int _updateButtonsFrameCount = -1;
        public int rowNumber { get; set; }

        void OnEnable()
        {
            ELVONO.Events.ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
        }

        void OnDisable()
        {
            ELVONO.Events.ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            _updateButtonsFrameCount = -1;

            // This row keeps no flag for its own request, so disabling it clears the shared lock
            // whether or not this row set it.
            if (parent != null)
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
        /// Builds the row right away; rebuilds scheduled later through Update reuse the model
        /// stored here.
        /// </summary>
        public void SetData(SearchedFriendModel user)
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
            // Branch order matters. A user in the friends list is treated as a friend even if they
            // also appear in a request list, and the privilege check applies only to users with no
            // relationship.
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeFriends))
            {
                // The left button is used only to accept a received request, so every other state
                // hides it.
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_Unfriend");
                // Listeners are cleared before one is added, so rebuilding the row many times
                // still gives one handler call per click.
                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
                
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests))
            {
                leftButton.IsActiveAndEnabled(true);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_Reject");
                leftButtonLabel.SetLocalizedText("SearchFriend_Accept");
                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
                leftButton.onClick.RemoveAllListeners();
                leftButton.onClick.AddListener(OnLeftButtonPressed);
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeSentFriendRequests))
            {
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_Cancel");
                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
            }
            else if (!userModel.UserProfile.IsPrivileged)
            {
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(false);
            }
            else
            {
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_AddFriend");
                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
                
            }
        }

        /// <summary>
        /// Acts only while the user is still in the received requests list. If the relationship
        /// changed since the row was built, the press does nothing and no lock is taken.
        /// </summary>
        void OnLeftButtonPressed()
        {
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }

            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests))
            {
                leftButtonLabel.SetLocalizedText("SearchFriend_Accepting");
                // Both buttons are made non-interactable so this row cannot send a second request
                // while the first is pending.
                leftButton.interactable = false;
                rightButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }
                FIZZSDKWrapper.AcceptFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest request, Models.ELVONOError error)
                {
                    // Only an error reschedules a rebuild, to bring back the labels and handlers.
                    // On success, the new state appears when the relationship change event
                    // triggers SetupButtons.
                    if (error != null)
                    {
                        _updateButtonsFrameCount = 2;
                    }
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                });
            }
        }

        /// <summary>
        /// The branches run in the same order as in SetupButtons so that the request matches the
        /// label shown: unfriend, reject, cancel, and otherwise send a friend request.
        /// </summary>
        void OnRightButtonPressed()
        {
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeFriends))
            {
                rightButtonLabel.SetLocalizedText("SearchFriend_Removing");
                leftButton.interactable = false;
                rightButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }
                FIZZSDKWrapper.UnfriendUserRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest request, Models.ELVONOError error)
                {
                    if (error != null)
                    {
                        _updateButtonsFrameCount = 2;
                    }
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                });
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests))
            {
                rightButtonLabel.SetLocalizedText("SearchFriend_Rejecting");
                leftButton.interactable = false;
                rightButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }
                FIZZSDKWrapper.RejectFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest request, Models.ELVONOError error)
                {
                    if (error != null)
                    {
                        _updateButtonsFrameCount = 2;
                    }
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                });
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeSentFriendRequests))
            {
                rightButtonLabel.SetLocalizedText("SearchFriend_Canceling");
                leftButton.interactable = false;
                rightButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }
                FIZZSDKWrapper.CancelFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest request, Models.ELVONOError error)
                {
                    if (error != null)
                    {
                        _updateButtonsFrameCount = 2;
                    }
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                });
            }
            else
            {
                // This final branch does no privilege check; it depends on SetupButtons having
                // hidden the button for non-privileged users.
                rightButtonLabel.SetLocalizedText("SearchFriend_Adding");
                leftButton.interactable = false;
                rightButton.interactable = false;
                if (parent != null)
                {
                    parent.isChildActionInProcess = true;
                }
                FIZZSDKWrapper.SendFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest request, Models.ELVONOError error)
                {
                    if (error != null)
                    {
                        _updateButtonsFrameCount = 2;
                    }
                    if (parent != null)
                    {
                        parent.isChildActionInProcess = false;
                    }
                });
            }
        }

        /// <summary>
        /// The change payload is ignored. Every change resets the countdown to 2, so a burst of
        /// events within a couple of frames leads to one rebuild.
        /// </summary>
        void OnRelationshipsChanged(List<ELVONORelationshipListChange> change)
        {
            _updateButtonsFrameCount = 2;
        }
    }
}
