/*
 * Shows the local user's one-to-one private chat rooms in a tabbed list with All, Friends and
 * Others tabs. Each tab fills groupsScrollView from a Utils query, and selectedItemModel remembers
 * the current tab so that showing, refreshing or a relationship change can rebuild it. While the
 * view is enabled, room events from ELVONOEvents update the visible list. Picking a room, or
 * picking a user in the search view, opens FIZZUISDK's group chat view with a slide-in transition.
 * Event handlers are attached in OnUIEnable and detached in OnUIDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO.UI.Config;
using System.Collections.Generic;

namespace ELVONO.UI.Components
{
    public class UIMessageView : UITransitableComponent
    {
        [SerializeField]
        UIButtonBar buttonBar;

        [SerializeField]
        UIGroupsScrollView groupsScrollView;

        [SerializeField]
        Button createButton;

        /// <summary>
        /// Tab keys are stored as the data of each bar item and matched again in TabButtonPressed
        /// and CheckRoomForTab. They are only compared with each other and never displayed, so they
        /// just need to stay distinct and consistent.
        /// </summary>
        const string KEY_MESSAGES_ALL = "Message_All";
        const string KEY_MESSAGES_FRIENDS = "Messsage_Friends";
        const string KEY_MESSAGES_OTHERS = "Messages_Others";

        /// <summary>
        /// Holds the last tab accepted by TabButtonPressed. It stays null until a tab with
        /// non-empty data is pressed.
        /// </summary>
        UIButtonBarItemModel selectedItemModel;

        /// <summary>
        /// Set when a room is opened from the list. The next Show*Messages call then passes false
        /// as the second argument of SetData and clears the flag, so only that one reload differs.
        /// </summary>
        bool groupChatResetScrollHack = false;

        protected override void Awake()
        {
            // Set before base.Awake so the value is already in place when the base class
            // initializes. This view applies its own configuration in Initialize.
            applyConfig = false;

            base.Awake();

            Initialize();
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            List<UIButtonBarItemModel> itemsModelList = new List<UIButtonBarItemModel>();
            // The tab models are rebuilt on every show, so the labels are fetched again from
            // localization each time.
            itemsModelList.Add(new UIButtonBarItemModel() { text = Registry.localization.GetText("Message_TitleAll"), data = KEY_MESSAGES_ALL});
            itemsModelList.Add(new UIButtonBarItemModel() { text = Registry.localization.GetText("Message_TitleFriends"), data = KEY_MESSAGES_FRIENDS });
            itemsModelList.Add(new UIButtonBarItemModel() { text = Registry.localization.GetText("Message_TitleOthers"), data = KEY_MESSAGES_OTHERS });
            // Reselects the previously chosen tab by its key, or passes string.Empty when no tab
            // has been chosen yet.
            buttonBar.SetupTabs(
                itemsModelList, 
                (selectedItemModel != null) ? selectedItemModel.data : string.Empty, 
                false);

        }

        public override void OnUIEnable() 
        { 
            base.OnUIEnable();

            // ELVONO Events
            ELVONOEvents.OnRoomActive += OnRoomActive;
            ELVONOEvents.OnRoomJoined += OnRoomJoined;
            ELVONOEvents.OnRoomCreated += OnRoomCreated;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;

            // UI Events
            buttonBar.onBarItemPressed.AddListener(TabButtonPressed);
            groupsScrollView.onGroupSeleced.AddListener(OnMessageSelected);
            createButton.onClick.AddListener(OnCreateButtonPressed);
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
        }

        public override void OnUIDisable() 
        { 
            base.OnUIDisable();

            // Remove all ELVONO Events
            ELVONOEvents.OnRoomActive -= OnRoomActive;
            ELVONOEvents.OnRoomJoined -= OnRoomJoined;
            ELVONOEvents.OnRoomCreated -= OnRoomCreated;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;

            // Remove all UI Events
            buttonBar.onBarItemPressed.RemoveListener(TabButtonPressed);
            groupsScrollView.onGroupSeleced.RemoveListener(OnMessageSelected);
            createButton.onClick.RemoveListener(OnCreateButtonPressed);
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            // Rebuilds the current tab's list. If no tab was chosen, selectedItemModel is null and
            // the call does nothing.
            TabButtonPressed(selectedItemModel);
        }

        public void UpdateConfiguration(UIMessageViewConfig config)
        {
            groupsScrollView.UpdateConfiguration(config.groupsScrollView);
        }

        // Private methods

        void Initialize()
        {
            // The list holds only private rooms and shows no join cell.
            groupsScrollView.EnableJoinCell = false;
            groupsScrollView.RoomType = ELVONORoomType.RoomTypePrivateRoom;
            
            UpdateConfiguration(UIConfig.messageViewConfig);

            // Applies the current orientation once at startup. Later changes arrive through the
            // listener added in OnUIEnable.
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        void UpdateViewOrientation(DeviceOrientation orientation)
        {
            // Both landscape and portrait set the anchored position to (-15, 15). Any other
            // orientation value leaves the position unchanged.
            if (orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight)
            {
                createButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15, 15);
            }
            else if (orientation == DeviceOrientation.Portrait || orientation == DeviceOrientation.PortraitUpsideDown)
            {
                createButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15, 15);
            }
        }

        void TabButtonPressed(UIButtonBarItemModel selected)
        {
            // A null selection or one with empty data is ignored, and the previous tab and list
            // stay as they were. An unknown key is stored but loads nothing.
            if(selected != null && !string.IsNullOrEmpty(selected.data))
            {
                selectedItemModel = selected;
                switch (selected.data)
                {
                    case KEY_MESSAGES_ALL:
                        ShowAllMessages();
                        break;
                    case KEY_MESSAGES_FRIENDS:
                        ShowFriendsMessages();
                        break;
                    case KEY_MESSAGES_OTHERS:
                        ShowOthersMessages();
                        break;
                    default:
                        break;
                }
            }
        }

        void ShowAllMessages()
        {
            // For example, after OnMessageSelected sets the flag to true, this call passes false
            // and resets the flag, so the following reload passes true again.
            groupsScrollView.SetData(Utils.GetOneToOneRoomsWhereUserIsMember(), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        void ShowFriendsMessages()
        {
            groupsScrollView.SetData(Utils.GetOneToOneRoomWithFriends(), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        void ShowOthersMessages()
        {
            groupsScrollView.SetData(Utils.GetOneToOneRoomWithOthers(), !groupChatResetScrollHack);
            groupChatResetScrollHack = false;
        }

        void OnMessageSelected(ELVONORoom room)
        {
            if (room != null && FIZZUISDK.Instance.GroupChatView != null)
            {
                // Marks that the next tab reload should pass false to SetData.
                groupChatResetScrollHack = true;
                FIZZUISDK.Instance.GroupChatView.SetData(room);
                ShowUIGroupView();
            }
        }

        void OnCreateButtonPressed()
        {
            if (FIZZUISDK.Instance.SearchView != null)
            {
                AddSearchViewListeners();
                // The listeners are attached before the search opens so that completion or cancel
                // reaches this view. Both paths remove them again, so each opening adds exactly
                // one pair.
                FIZZUISDK.Instance.SearchView.Show(Registry.localization.GetText("Message_TitleNewMessage"), UISearchView.UISearchViewType.UserSearchView, 0, null, false, string.Empty);
            }
        }

        void OnSearchCompleted(List<string> selectedUserId)
        {
            RemoveSearchViewListeners();
            if(selectedUserId != null && selectedUserId.Count > 0 )
            {
                // Only the first selected user is used. A null or empty selection just ends the
                // search.
                GetPrivateChatRoom(selectedUserId[0]);
            }
        }

        void OnSearchCenceled()
        {
            RemoveSearchViewListeners();
        }

        void GetPrivateChatRoom(string userId)
        {
            // When no room exists yet, a creation request is sent instead, and the chat opens
            // later in OnRoomCreated once the new private room arrives.
            ELVONORoom room = FIZZSDKWrapper.GetPrivateChatRoom(userId);
            if (room == null)
            {
                //send private chat room request
                FIZZSDKWrapper.PrivateChatRoomCreationRequest(userId, null);
            } else if (FIZZUISDK.Instance.GroupChatView != null)
            {
                FIZZUISDK.Instance.GroupChatView.SetData(room);
                ShowUIGroupView();
            }
        }

        void ShowUIGroupView()
        {
            if (FIZZUISDK.Instance.GroupChatView != null)
            {
                // A 0.25 slide from the right, pushed onto the router history so the view can be
                // navigated back from.
                UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
                FIZZUISDK.Instance.GroupChatView.Show(RouterHistoryMode.pushState, config);
            }
        }

        void AddSearchViewListeners()
        {
            if (FIZZUISDK.Instance.SearchView != null)
            {
                FIZZUISDK.Instance.SearchView.onSearchCompleted.AddListener(OnSearchCompleted);
                FIZZUISDK.Instance.SearchView.onSearchCanceled.AddListener(OnSearchCenceled);
            }
        }

        void RemoveSearchViewListeners()
        {
            if (FIZZUISDK.Instance.SearchView != null)
            {
                FIZZUISDK.Instance.SearchView.onSearchCompleted.RemoveListener(OnSearchCompleted);
                FIZZUISDK.Instance.SearchView.onSearchCanceled.RemoveListener(OnSearchCenceled);
            }
        }

        /// <summary>
        /// Adds or removes the room in the visible list only when it belongs to the current tab.
        /// All takes any private room, Friends takes it when the other user is on the friends list,
        /// and Others when they are not. Rooms belonging to another tab are ignored.
        /// </summary>
        void CheckRoomForTab(ELVONORoom room)
        {
            if (selectedItemModel.data.Equals(KEY_MESSAGES_ALL))
            {
                // The same AddorRemoveGroup call serves both additions and deletions.
                groupsScrollView.AddorRemoveGroup(room);
            }
            else if (selectedItemModel.data.Equals(KEY_MESSAGES_FRIENDS) && FIZZSDKWrapper.IsUserInRelationshipList(Utils.GetOneToOneRoomOtherUserId(room), ELVONORelationshipListType.RelationshipListTypeFriends))
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
            else if (selectedItemModel.data.Equals(KEY_MESSAGES_OTHERS) && !FIZZSDKWrapper.IsUserInRelationshipList(Utils.GetOneToOneRoomOtherUserId(room), ELVONORelationshipListType.RelationshipListTypeFriends))
            {
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        void OnRoomActive(ELVONORoom room)
        {
            // Only private rooms matter to this view, and group rooms are skipped.
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                CheckRoomForTab(room);
            }
        }

        void OnRoomCreated(ELVONORoom room)
        {
            // Unlike an active or joined room, a newly created private room is also opened in the
            // group chat view, which completes the request sent by GetPrivateChatRoom.
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                CheckRoomForTab(room);
                if(FIZZUISDK.Instance.GroupChatView != null)
                {
                    FIZZUISDK.Instance.GroupChatView.SetData(room);
                }
                ShowUIGroupView();
            }
        }

        void OnRoomJoined(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                CheckRoomForTab(room);
            }
        }

        void OnRoomDeleted(ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                // A deleted private room is passed to the list whatever tab is selected.
                groupsScrollView.AddorRemoveGroup(room);
            }
        }

        void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
        {
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                // Acts only when the action's UserId contains the local user's id. When another
                // participant leaves, the list is left as it is.
                if (action.UserId.Contains(FIZZSDKWrapper.GetUserId()))
                {
                    groupsScrollView.AddorRemoveGroup(room);
                }
            }
        }

        void OnRelationshipsChanged(List<ELVONORelationshipListChange> response)
        {
            // A relationship change can move rooms between the Friends and Others tabs, so the
            // current tab's list is rebuilt from scratch.
            TabButtonPressed(selectedItemModel);
        }
    }
}
