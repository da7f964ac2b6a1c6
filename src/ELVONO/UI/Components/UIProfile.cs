/*
 * Shows another user's profile as a pop-up card and lets the viewer befriend, chat with, block or
 * favourite that user through FIZZSDKWrapper. ShowProfile stores the id and pops the card up. On
 * show, the profile comes from the SDK cache or is requested, and answers arrive through
 * ELVONOEvents, which also rebuild the buttons after relationship changes. Each action checks its
 * in-progress flag and connectivity before sending one request, and the flag is cleared in the
 * callback or on hide. Closing slides the card down and clears the dim overlay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO.UI.Coroutines;
using ELVONO.UI.Config;
using ELVONO.UI.Theme;
using ELVONO.UI.Sprites;
using ELVONO.Assets;
using ELVONO.Requests;
using ELVONO.Events;
using UnityEngine.EventSystems;
using ELVONO.ELVONOEnum;

namespace ELVONO.UI.Components
{
    public class UIProfile : UITransitableComponent
    {

        //UI Element references
        [SerializeField]
        protected Image background = default;
        [SerializeField]
        protected Button closeButton = default;
        [SerializeField]
        protected UIAvatar avatar = default;
        [SerializeField]
        protected TextWithEmoji nickText = default;
        [SerializeField]
        protected TextWithEmoji moodText = default;
        [SerializeField]
        protected Button friendButton = default;
        [SerializeField]
        protected Button chatButton = default;
        [SerializeField]
        protected Button blockButton = default;
        [SerializeField]
        protected Button favouriteFriendButton = default;
        [SerializeField]
        protected Image favouriteFriendFillerImage = default;

        [SerializeField]
        protected Image overlayImage = default;

        /// <summary>
        /// Id requested by ShowProfile. It stays set even while the loaded profile is null during a
        /// fetch.
        /// </summary>
        private string profileId;
        /// <summary>
        /// Loaded profile for profileId, or null until it is fetched. The friend, chat, block and
        /// favourite actions all return early while it is null.
        /// </summary>
        private ELVONOUserProfile profile;
        /// <summary>
        /// Set while a private room is being created, so repeated chat presses send no second
        /// request. It is cleared when the request fails, by OnRoomCreated, and on each show.
        /// </summary>
        private bool _groupCreationInProgress = false;

        /// <summary>
        /// Per-action guards against duplicate requests. Each is set right before its request and
        /// cleared in that request's callback whatever the error, and also by OnUIHide.
        /// </summary>
        private bool isFriendRequestInProcess = false;
        private bool isBlockRequestInProcess = false;
        private bool isFavRequestInProcess = false;      

        /// <summary>
        /// Sets the background for the current orientation at creation. Later changes arrive
        /// through the listener added in OnEnable.
        /// </summary>
        protected override void Awake()
        {
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        // Start is called before the first frame update
        void Start()
        {
            // applyConfig is inherited. When it is off, the prefab's own look is kept.
            if (applyConfig)
            {
                UpdateConfiguration(UIConfig.profileConfig);
            }
        }

        public override void OnEnable()
        {
            base.OnEnable();

            // Each handler here is removed in OnDisable, so these events are only handled while
            // the card is enabled.
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
            ELVONOEvents.OnRoomCreated += OnRoomCreated;

            favouriteFriendButton.onClick.AddListener(OnFavouriteFriendButtonPressed);
            closeButton.onClick.AddListener(OnCloseButtonPressed);
            
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
        }

        public override void OnDisable()
        {
            base.OnDisable();

            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            ELVONOEvents.OnRoomCreated -= OnRoomCreated;

            favouriteFriendButton.onClick.RemoveListener(OnFavouriteFriendButtonPressed);
            closeButton.onClick.RemoveListener(OnCloseButtonPressed);

            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            // Cleared on every show, so a room creation left pending from an earlier show does not
            // block the chat button.
            _groupCreationInProgress = false;
            FetchUserProfile();
            // Invoke finds the method by its name string, so renaming EnableOverlayImage stops the
            // overlay from dimming. The overlay darkens 0.3 s after the show starts.
            Invoke("EnableOverlayImage", 0.3f);
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            isFriendRequestInProcess = false;
            isBlockRequestInProcess = false;
            isFavRequestInProcess = false;
        }

        public override void OnUITransitionComplete()
        {
            base.OnUITransitionComplete();

            // Expects the overlay to have an EventTrigger with a PointerDown entry, and only the
            // first such entry gets the close handler. The listener is added on each completed
            // transition and cleared again by onCloseButtonClickedEvent.
            EventTrigger trigger = overlayImage.GetComponent<EventTrigger>();
            foreach (EventTrigger.Entry entry in trigger.triggers)
            {
                if (entry.eventID == EventTriggerType.PointerDown)
                {
                    entry.callback.AddListener(onCloseButtonClickedEvent);
                    break;
                }
            }
        }

        public void ShowProfile(string profileId)
        {
            this.profileId = profileId;
            Popup();
        }

        /// <summary>
        /// Shared close path for the close button, the overlay press and the chat actions. data is
        /// unused, so code passes null. It removes every PointerDown listener on the overlay, hides
        /// the dim at once, and slides the card down in 0.25 s.
        /// </summary>
        void onCloseButtonClickedEvent(BaseEventData data)
        {
            EventTrigger trigger = overlayImage.GetComponent<EventTrigger>();
            foreach (EventTrigger.Entry entry in trigger.triggers)
            {
                if (entry.eventID == EventTriggerType.PointerDown)
                {
                    entry.callback.RemoveAllListeners();
                }
            }

            this.overlayImage.color = new Color(0f, 0f, 0f, 0f);

            UITransitionSlideOut.Config slideDown = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.bottom);
            Hide(slideDown);
        }

        /// <summary>
        /// Checks run in this order: request in progress, connection, privileged user, loaded
        /// profile. A friend gets a confirmation first, and the flag is set only after Yes, so
        /// cancelling leaves nothing pending. With no AlertView the unfriend press does nothing.
        /// </summary>
        public void onFriendButtonClickedEvent()
        {
            if (isFriendRequestInProcess)
            {
                return;
            }

            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }
            if (!FIZZSDKWrapper.IsPrivilegedUser())
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowAnonymousUserPopup();
                }
                return;
            }

            if (profile == null || String.IsNullOrEmpty(profile.UserId))
            {
                return;
            }

            bool isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
            if (isFriend)
            {
                string noText = Registry.localization.GetText("General_No");
                string yesText = Registry.localization.GetText("General_Yes");
                string noteText = Registry.localization.GetText("General_Note");
                string message = Registry.localization.GetText("Profile_UnFriendMessage");

                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.TwoButtonPopup(noteText, message, noText, null, yesText, () =>
                    {
                        isFriendRequestInProcess = true;

                        FIZZSDKWrapper.UnfriendUserRequest(profile.UserId, (IFIZZChangeRelationshipRequest request, ELVONOError error) =>
                        {
                            isFriendRequestInProcess = false;
                        });
                    });
                }
            }
            else
            {
                bool hasSent = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests);
                bool hasRecieved = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests);
                // A pending request in either direction sends nothing and only shows a toast. A
                // received request decides the message when both lists contain the user.
                if (hasSent || hasRecieved)
                {
                    string msg = hasRecieved ? Registry.localization.GetText("SendFriendRequest_RelationshipAlreadyExists")
                        : Registry.localization.GetText("SendFriendRequest_AlreadySentFriendRequest");

                    if (FIZZUISDK.Instance.ToastView != null)
                    {
                        FIZZUISDK.Instance.ToastView.Show(msg);
                    }
                }
                else
                {
                    isFriendRequestInProcess = true;

                    FIZZSDKWrapper.SendFriendRequest(profile.UserId, (IFIZZChangeRelationshipRequest request, ELVONOError error) =>
                    {
                        isFriendRequestInProcess = false;
                    });
                }
            }
        }

        /// <summary>
        /// Unlike the friend and block actions, this path has no privileged-user check.
        /// </summary>
        public void onChatButtonClickedEvent()
        {
            if (_groupCreationInProgress)
            {
                return;
            }

            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }
            showPrivateChatView();
        }

        void UpdateConfiguration(UIProfileConfig config)
        {
            closeButton.UpdateConfiguration(config.closeButtonConfig);
            avatar.UpdateConfiguration(config.avatarConfig);
            nickText.UpdateConfiguration(config.nickConfig);
            moodText.UpdateConfiguration(config.moodConfig);
            friendButton.UpdateConfiguration(config.friendButtonConfig);
            chatButton.UpdateConfiguration(config.chatButtonConfig);
            blockButton.UpdateConfiguration(config.blockButtonConfig);
        }

        void showPrivateChatView()
        {
            // An existing private room opens at once after the card closes. Otherwise a room is
            // requested, and the card stays open until OnRoomCreated reports a room.
            if (profile != null && !String.IsNullOrEmpty(profile.UserId))
            {
                ELVONORoom room = FIZZSDKWrapper.GetPrivateChatRoom(profile.UserId);
                if (room == null)
                {
                    _groupCreationInProgress = true;
                    FIZZSDKWrapper.PrivateChatRoomCreationRequest(profile.UserId, (IFIZZCreateRoomRequest request, ELVONO.Models.ELVONOError error) =>
                    {
                        // Only a failure clears the flag here. On success it stays set until
                        // OnRoomCreated, so chat presses in between are ignored.
                        if (error != null)
                        {
                            _groupCreationInProgress = false;
                        }
                    });
                }
                else
                {
                    onCloseButtonClickedEvent(null);
                    showUIGroupView(room);
                }
            }
        }

        /// <summary>
        /// Uses the same guards as the friend action, but the profile is checked before privilege.
        /// Unblocking happens without confirmation, while blocking asks first, with a separate
        /// message when the user is a friend.
        /// </summary>
        public void onBlockButtonClickedEvent()
        {
            if (isBlockRequestInProcess)
            {
                return;
            }

            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

            if (profile == null || String.IsNullOrEmpty(profile.UserId))
            {
                return;
            }

            if (!FIZZSDKWrapper.IsPrivilegedUser())
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowAnonymousUserPopup();
                }
                return;
            }

            bool isBlocked = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeBlocked);
            if (isBlocked)
            {
                isBlockRequestInProcess = true;

                FIZZSDKWrapper.UnBlockUserRequest(profile.UserId, (IFIZZChangeRelationshipRequest request, ELVONOError error) =>
                {
                    isBlockRequestInProcess = false;
                });
            }
            else
            {
                string noText = Registry.localization.GetText("General_No");
                string yesText = Registry.localization.GetText("General_Yes");
                string noteText = Registry.localization.GetText("General_Note");
                string message = Registry.localization.GetText("Profile_BlockUserMessage");

                bool isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
                if (isFriend)
                {
                    message = Registry.localization.GetText("Profile_BlockFriendMessage");
                }

                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.TwoButtonPopup(noteText, message, noText, null, yesText, () =>
                    {
                        isBlockRequestInProcess = true;

                        FIZZSDKWrapper.BlockUserRequest(profile.UserId, (IFIZZChangeRelationshipRequest request, ELVONOError error) =>
                        {
                            isBlockRequestInProcess = false;
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Toggles favourite status with one request, with no confirmation and no privileged-user
        /// check. SetupAddFavouriteState shows this button only for friends.
        /// </summary>
        void OnFavouriteFriendButtonPressed()
        {
            if (isFavRequestInProcess)
            {
                return;
            }

            bool isConnected = FIZZSDKWrapper.IsConnected();
            if (!isConnected)
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

            if (profile == null || String.IsNullOrEmpty(profile.UserId))
            {
                return;
            }

            bool isFavUser = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFavFriends);
            if (isFavUser)
            {
                isFavRequestInProcess = true;

                FIZZSDKWrapper.RemoveFavouriteFriendRequest(profile.UserId, (IFIZZChangeRelationshipRequest request, ELVONOError error) =>
                {
                    isFavRequestInProcess = false;
                });
            }
            else
            {
                isFavRequestInProcess = true;

                FIZZSDKWrapper.AddFavouriteFriendRequest(profile.UserId, (IFIZZChangeRelationshipRequest request, ELVONOError error) =>
                {
                    isFavRequestInProcess = false;
                });
            }
        }

        /// <summary>
        /// Uses the SDK's cached profile when present. Otherwise, with a non-empty id, the card is
        /// cleared and a fetch is sent with no callback; OnProfilesFetched applies its result. With
        /// an empty id and no cached profile, the card is left as it was.
        /// </summary>
        void FetchUserProfile()
        {
            ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(profileId);
            if (profile != null)
            {
                SetProfile(profile);
            }
            else if(!string.IsNullOrEmpty(profileId))
            {
                // The previous user's profile is dropped until the fetch returns, so no action
                // targets that user and the card does not show him.
                ResetUI();
                this.profile = null;
                nickText.text = string.Empty;
                moodText.text = string.Empty;
                UpdateChallengeScript();
                FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>() { profileId }, null);
            }
        }

        /// <summary>
        /// The cached, fetched and updated profiles all pass through here. ResetUI runs first so
        /// the favourite button is hidden and the avatar reset before the new state is applied.
        /// </summary>
        void SetProfile(ELVONOUserProfile profile)
        {
            ResetUI();

            this.profile = profile;
            LoadUI();
            SetupButtons();
            UpdateChallengeScript();
            
        }

        void LoadUI()
        {
            // Needs profile to be set; only SetProfile calls it.
            avatar.LoadAvatar(profile.Avatar, false);
            nickText.text = profile.Nick;
            moodText.text = profile.UserMood;
        }

        void UpdateMessageButtonAlpha()
        {
            chatButton.interactable = false;
        }

        ///Not used for now will be used for future Scenarios
        void CheckAndDisableGuestUI()
        {
            bool isGuest = !FIZZSDKWrapper.IsPrivilegedUser();
            blockButton.interactable = !isGuest;
            friendButton.interactable = !isGuest;
        }

        /// <summary>
        /// Each setup reads the relationship lists fresh, so this can run again whenever they
        /// change.
        /// </summary>
        void SetupButtons()
        {
            SetupBlockState();
            SetupAddFriendState();
            SetupAddFavouriteState();
        }

        /// <summary>
        /// Hides the favourite button until SetupAddFavouriteState decides, so a non-friend's card
        /// never shows it.
        /// </summary>
        void ResetUI()
        {
            avatar.Reset();
            this.favouriteFriendButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the active sprite while the user is in the blocked list and the inactive one
        /// otherwise, looked up by these names through Utils.LoadSprite.
        /// </summary>
        void SetupBlockState()
        {

            bool isBlocked = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeBlocked);
            if (isBlocked)
            {
                blockButton.GetComponent<Image>().sprite = Utils.LoadSprite("mute_active");
            }
            else
            {
                blockButton.GetComponent<Image>().sprite = Utils.LoadSprite("mute_inactive");
            }
        }

        /// <summary>
        /// Three states: friend, a pending request in either direction, or neither. These match the
        /// branches of onFriendButtonClickedEvent.
        /// </summary>
        void SetupAddFriendState()
        {
            bool isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
            if (isFriend)
            {
                friendButton.GetComponent<Image>().sprite = Utils.LoadSprite("acceptedFriend");
            }
            else
            {
                bool isSent = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests);
                bool isRecieved = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests);
                if (isSent || isRecieved)
                {
                    friendButton.GetComponent<Image>().sprite = Utils.LoadSprite("pending");
                }
                else
                {
                    friendButton.GetComponent<Image>().sprite = Utils.LoadSprite("AddFriend");
                }
            }
        }

        /// <summary>
        /// Favourite is offered only to friends, and the filler colour marks the state. 128/255 ≈
        /// 0.5 per channel gives grey for a friend who is not a favourite.
        /// </summary>
        void SetupAddFavouriteState()
        {
            bool isFriend = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFriends);
            if (isFriend)
            {
                favouriteFriendButton.gameObject.SetActive(true);
                bool isFav = FIZZSDKWrapper.IsUserInRelationshipList(profile.UserId, ELVONORelationshipListType.RelationshipListTypeFavFriends);

                if (isFav)
                {
                    favouriteFriendFillerImage.color = new Color(254.0f / 255.0f, 204.0f / 255.0f, 94.0f / 255.0f);
                }
                else
                {
                    favouriteFriendFillerImage.color = new Color(128.0f / 255.0f, 128.0f / 255.0f, 128.0f / 255.0f);
                }
            }
            else
            {
                favouriteFriendButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Slides the room's group view in from the right over 0.25 s and pushes it onto the router
        /// history. Nothing opens when GroupChatView is missing.
        /// </summary>
        void showUIGroupView(ELVONORoom room)
        {
            if (FIZZUISDK.Instance.GroupChatView != null)
            {
                UITransitionSlideIn.Config slideIn = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupChatView.SetData(room);
                FIZZUISDK.Instance.GroupChatView.Show(RouterHistoryMode.pushState, slideIn);
            }
        }

        /// <summary>
        /// Half-transparent black. onCloseButtonClickedEvent sets the alpha back to 0.
        /// </summary>
        void EnableOverlayImage()
        {
            this.overlayImage.color = new Color(0f, 0f, 0f, 0.5f);
        }

        /// <summary>
        /// offsetMax becomes (0, x) in portrait and (0, y) in landscape, taken from
        /// CanvasScaler.CurrentResolution. For example, (1080, 1920) in portrait gives (0, 1080).
        /// Face-up, face-down and unknown orientations leave it unchanged.
        /// </summary>
        void UpdateViewOrientation(DeviceOrientation orientation)
        {
            if (orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown)
            {
                background.rectTransform.offsetMax = Vector2.up * FIZZUISDK.Instance.CanvasScaler.CurrentResolution.x;
            }
            else if (orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
            {
                background.rectTransform.offsetMax = Vector2.up * FIZZUISDK.Instance.CanvasScaler.CurrentResolution.y;
            }
        }

        void OnCloseButtonPressed()
        {
            onCloseButtonClickedEvent(null);
        }

        /// <summary>
        /// Fetched batches may hold other users. Only the first profile whose UserId equals
        /// profileId is applied, and a null list or an empty id is ignored.
        /// </summary>
        void OnProfilesFetched(List<ELVONOUserProfile> profiles)
        {
            if (profiles != null)
            {
                if (String.IsNullOrEmpty(profileId))
                {
                    return;
                }

                foreach (ELVONOUserProfile profile in profiles)
                {
                    if (profile.UserId.Equals(profileId))
                    {
                        SetProfile(profile);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates for any other user are ignored.
        /// </summary>
        void OnUpdateProfile(ELVONOUserProfile userProfile)
        {
            if (userProfile.UserId.Equals(profileId))
            {
                SetProfile(userProfile);
            }
        }

        void OnRelationshipsChanged(List<ELVONORelationshipListChange> response)
        {
            // Only the button states are rebuilt. The avatar and texts do not change when
            // relationships change. With no profile loaded yet there are no states to show.
            if (profile != null)
            {
                SetupButtons();
            }
        }

        /// <summary>
        /// The flag is cleared for every room event. A non-null room closes the card and opens that
        /// room's group view.
        /// </summary>
        void OnRoomCreated(ELVONORoom room)
        {
            _groupCreationInProgress = false;
            if (room != null)
            {
                onCloseButtonClickedEvent(null);
                showUIGroupView(room);
            }
        }      

        /// <summary>
        /// Passes the shown id and nick (empty until the profile is loaded) to a ElvonoChallenge on
        /// this object or a parent, and only logs when none is found.
        /// </summary>
        void UpdateChallengeScript()
        {
            ElvonoChallenge challengeScript = GetComponentInParent<ElvonoChallenge>();
            if (challengeScript != null)
            {
                challengeScript.UpdateElvonoChallengeData(profileId, profile != null ? profile.Nick : string.Empty);
            }
            else
            {
                Debug.Log("We are missing the Elvono Challenge Component!!!");
            }
        }
    }
}
