/*
 * Shows a user's pending requests as one scrolling list with two sections, sent requests first and
 * received requests second, in one of three modes: friend requests, room requests across all
 * rooms, or requests for a single room. A public Show or Set method picks the mode and calls
 * LoadUI. LoadUI rebuilds two string lists of ids from FIZZSDKWrapper and refreshes the scroll
 * rect. The scroll rect then reads rows back through the ICustomScrollRectDataSource methods at
 * the end of the class. While the component is enabled, event handlers patch the same lists as
 * changes arrive. Cell buttons route to the accept, reject and cancel handlers, which allow one
 * wrapper call in flight at a time.
 */
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Acts as its own scroll data source, so the two id lists are the only model behind the rows;
    /// any change to them must be followed by RefreshContent to show up.
    /// </summary>
    public class UIRequestsView : UIComponent, ICustomScrollRectDataSource
    {
        /// <summary>
        /// Mode values stored in requestType. The mode decides which lists are loaded, which header
        /// titles appear, which wrapper calls the cell buttons trigger and which events are acted
        /// on.
        /// </summary>
        public const int TYPE_FRIEND_REQUESTS = 1;
        public const int TYPE_ROOM_REQUESTS = 2;
        public const int TYPE_SPECIFIC_ROOM_REQUESTS = 3;

        [SerializeField]
        private Image backgroundImage = null;

        [SerializeField]
        private CustomScrollRect scrollRect = null;

        /// <summary>
        /// Prefab templates loaded on first use and cloned in GetListItem; the received header and
        /// the sent header share this one prefab.
        /// </summary>
        private UIRequestHeader requestHeaderCell = null;

        private UIRequestSentCell requestSentCell = null;

        private UIRequestReceivedCell requestReceivedCell = null;

        /// <summary>
        /// Set only by ShowPendingRoomRequests. In single-room mode it is the room for every
        /// wrapper lookup, and it filters room events down to that room.
        /// </summary>
        private string roomId = null;

        private int requestType;

        /// <summary>
        /// Set when an accept, reject or cancel call starts and cleared in its callback, so extra
        /// taps are dropped until the wrapper answers.
        /// </summary>
        private bool requestInProgress;

        /// <summary>
        /// Holds user ids in friend and single-room modes and room ids in all-rooms mode. Adds
        /// check Contains first, so an id appears once, and list order is row order.
        /// </summary>
        private List<string> sentRequestsList;

        /// <summary>
        /// Same rules as the sent list; these ids become the rows under the second header.
        /// </summary>
        private List<string> receivedRequetsList;

        protected override void Awake()
        {
            base.Awake();
            // Initializing in Awake means the lists and prefabs exist before any event or data
            // source call reaches them.
            Initialize();
        }

        private void OnEnable()
        {
            // Handlers are attached only while enabled, so a disabled view gets no incremental
            // updates; the next Show or Set call rebuilds everything from the wrapper.
            ELVONOEvents.OnRelationshipsAvailable += OnRelationshipsAvailable;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
            ELVONOEvents.OnRoomInviteReceived += OnRoomInviteReceived;
            ELVONOEvents.OnJoinRequestUpdated += OnJoinRequestUpdated;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnPendingJoinRoomRequestsUpdated += OnPendingJoinRoomRequestsUpdated;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
        }

        private void OnDisable()
        {
            ELVONOEvents.OnRelationshipsAvailable -= OnRelationshipsAvailable;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            ELVONOEvents.OnRoomInviteReceived -= OnRoomInviteReceived;
            ELVONOEvents.OnJoinRequestUpdated -= OnJoinRequestUpdated;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnPendingJoinRoomRequestsUpdated -= OnPendingJoinRoomRequestsUpdated;
			ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
        }

        public void ShowPendingFriendRequests()
        {
            // Clearing the guard here keeps a call still pending from an earlier mode from
            // blocking buttons in the new one.
            this.requestInProgress = false;
            this.requestType = TYPE_FRIEND_REQUESTS;
            LoadUI(true);
        }

        public void ShowPendingRoomRequests(string roomId = "")
        {
            this.requestInProgress = false;
            this.roomId = roomId;

            // Only the empty string selects the all-rooms mode; any other value, the default
            // argument aside, is treated as a room id.
            if (roomId == string.Empty)
                this.requestType = TYPE_ROOM_REQUESTS;
            else
                this.requestType = TYPE_SPECIFIC_ROOM_REQUESTS;

            LoadUI(true);
        }

        /// <summary>
        /// Leaves roomId untouched, so choosing the single-room mode here uses whatever room was
        /// last passed to ShowPendingRoomRequests.
        /// </summary>
        public void SetRequestsType(int requestType)
        {
            this.requestInProgress = false;
            this.requestType = requestType;
            LoadUI(true);
        }

        private void Initialize()
        {
            // The null-coalescing keeps the existing list instances when LoadUI calls this again,
            // so only the first call allocates.
            this.sentRequestsList = this.sentRequestsList ?? new List<string>();
            this.receivedRequetsList = this.receivedRequetsList ?? new List<string>();

            LoadResources();
        }

        private void LoadResources()
        {
            // Each prefab is loaded only while its field is still null; later calls reuse the
            // loaded template.
            this.requestReceivedCell = this.requestReceivedCell ?? Utils.LoadPrefabs<UIRequestReceivedCell>("Widgets/Requests/RequestReceivedCell");
            this.requestSentCell = this.requestSentCell ?? Utils.LoadPrefabs<UIRequestSentCell>("Widgets/Requests/RequestSentCell");
            this.requestHeaderCell = this.requestHeaderCell ?? Utils.LoadPrefabs<UIRequestHeader>("Widgets/Requests/RequestHeaderCell");
        }

        private void LoadUI(bool resetScroll = false)
        {
            // Calling Initialize again covers a Show call made before Awake has run, for example
            // while the object is still inactive.
            Initialize();

            // A requestType outside the three constants loads nothing new, but the existing lists
            // are still redrawn.
            if (this.requestType == TYPE_FRIEND_REQUESTS)
            {
                LoadPendingFriendRequests();
            }
            else if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                LoadPendingRoomRequests();
            }
            else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                LoadPendingSpecificRoomRequests();
            }

            // The refresh runs after both lists are rebuilt so the headers' counts and the cells
            // match the new data; the optional jump to item 0 returns to the first header.
            this.scrollRect.RefreshContent();

            if (resetScroll)
                this.scrollRect.GoToListItem(0);
        }

        /// <summary>
        /// Linear scan of the current room's pending join requests by user id; returns the first
        /// match, or null when the user has none.
        /// </summary>
        private ELVONOPendingJoinRoomRequestInfo GetPendingJoinRoomRequest(string userId)
        {
            ELVONOPendingJoinRoomRequestInfo requestInfo = null;

            var pendingJoinRoomRequests = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList(roomId);

            foreach (var request in pendingJoinRoomRequests)
            {
                if (request.UserId == userId)
                {
                    requestInfo = request;
                    break;
                }
            }

            return requestInfo;
        }

        private void LoadPendingFriendRequests()
        {
            // Each loader clears its own list first, so a reload replaces rather than appends.
            LoadPendingReceivedFriendRequests();
            LoadPendingSentFriendRequests();
        }

        private void LoadPendingReceivedFriendRequests()
        {
            receivedRequetsList.Clear();
            // A null relationship list leaves the received list empty, which still shows both
            // headers with blank counts.
            ELVONORelationshipList relationShipList = FIZZSDKWrapper.GetRelationshipList(ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests);

            if (relationShipList != null)
            {
                foreach (string user in relationShipList.Users)
                {
                    if (receivedRequetsList.Contains(user) == false)
                    {
                        receivedRequetsList.Add(user);
                    }
                }
            }
        }

        private void LoadPendingSentFriendRequests()
        {
            sentRequestsList.Clear();
            ELVONORelationshipList relationShipList = FIZZSDKWrapper.GetRelationshipList(ELVONORelationshipListType.RelationshipListTypeSentFriendRequests);

            if (relationShipList != null)
            {
                foreach (string user in relationShipList.Users)
                {
                    if (sentRequestsList.Contains(user) == false)
                    {
                        sentRequestsList.Add(user);
                    }
                }
            }
        }

        /// <summary>
        /// Both lists hold room ids in this mode, so row taps pass a room id to the wrapper.
        /// </summary>
        private void LoadPendingRoomRequests()
        {
            LoadPendingReceivedRoomRequests();
            LoadPendingSentRoomRequests();
        }

        /// <summary>
        /// Walks every known room; rooms that are not deleted and where this user is only invited
        /// become received rows.
        /// </summary>
        private void LoadPendingReceivedRoomRequests()
        {
            receivedRequetsList.Clear();
            var allRooms = FIZZSDKWrapper.GetRooms();

            for (int i = 0; i < allRooms.Count; i++)
            {
                var room = allRooms[i];

                if (room.IsDeleted == false)
                {
                    if (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited)
                    {
                        if (receivedRequetsList.Contains(room.RoomId) == false)
                        {
                            receivedRequetsList.Add(room.RoomId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scan as above, but rooms whose status says this user sent a join request become
        /// sent rows.
        /// </summary>
        private void LoadPendingSentRoomRequests()
        {
            sentRequestsList.Clear();

            var allRooms = FIZZSDKWrapper.GetRooms();

            for (int i = 0; i < allRooms.Count; i++)
            {
                var room = allRooms[i];

                if (room.IsDeleted == false)
                {
                    if (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
                    {
                        if (sentRequestsList.Contains(room.RoomId) == false)
                        {
                            sentRequestsList.Add(room.RoomId);
                        }
                    }
                }
            }
        }

        private void LoadPendingSpecificRoomRequests()
        {
            LoadPendingReceivedSpecificRoomRequests();
            LoadPendingSentSpecificRoomRequests();
        }

        private void LoadPendingReceivedSpecificRoomRequests()
        {
            receivedRequetsList.Clear();
            // Each pending join request for roomId adds its requesting user id to the received
            // list.
            var pendingJoinRoomRequests = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList(roomId);

            for (int i = 0; i < pendingJoinRoomRequests.Count; i++)
            {
                var request = pendingJoinRoomRequests[i];

                if (receivedRequetsList.Contains(request.UserId) == false)
                {
                    receivedRequetsList.Add(request.UserId);
                }
            }
        }

        private void LoadPendingSentSpecificRoomRequests()
        {
            sentRequestsList.Clear();
            // Members of roomId whose status is still invited are the outstanding invitations,
            // listed by profile id as sent rows.
            var room = FIZZSDKWrapper.GetRoom(roomId);

            foreach (var user in room.MembersList)
            {
                if (user.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited)
                {
                    if (sentRequestsList.Contains(user.ProfileId) == false)
                    {
                        sentRequestsList.Add(user.ProfileId);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the id bound to a received cell. Friend and all-rooms modes pass the id straight
        /// to the wrapper. Single-room mode first resolves the user id to its pending request info.
        /// Rows are not removed here; removal arrives later through the events.
        /// </summary>
        private void OnAcceptRequest(string requestId)
        {
            if (this.requestInProgress)
                return;

            this.requestInProgress = true;

            if (this.requestType == TYPE_FRIEND_REQUESTS)
            {
                FIZZSDKWrapper.AcceptFriendRequest(requestId, (request, error) =>
                {
                    this.requestInProgress = false;
                });
            }
            else if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                FIZZSDKWrapper.AcceptJoinRoomInviteRequest(requestId, (request, error) =>
                {
                    this.requestInProgress = false;
                });
            }
            else if (this.requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                var requestInfo = GetPendingJoinRoomRequest(requestId);

                // When no matching request is found, no callback will come, so requestInProgress
                // is cleared here.
                if (requestInfo != null)
                {
                    FIZZSDKWrapper.AcceptPendingJoinRoomRequest(requestInfo, (request, error) =>
                    {
                        this.requestInProgress = false;
                    });
                }
                else
                {
                    this.requestInProgress = false;
                }
            }
        }

        /// <summary>
        /// Mirrors OnAcceptRequest with the reject calls, including the fallback that clears the
        /// guard when no pending request matches.
        /// </summary>
        private void OnRejectRequest(string requestId)
        {
            if (this.requestInProgress)
                return;

            this.requestInProgress = true;

            if (this.requestType == TYPE_FRIEND_REQUESTS)
            {
                FIZZSDKWrapper.RejectFriendRequest(requestId, (request, error) =>
                {
                    this.requestInProgress = false;
                });
            }
            else if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                FIZZSDKWrapper.RejectJoinRoomInviteRequest(requestId, (request, error) =>
                {
                    this.requestInProgress = false;
                });
            }
            else if (this.requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                var requestInfo = GetPendingJoinRoomRequest(requestId);

                if (requestInfo != null)
                {
                    FIZZSDKWrapper.RejectPendingJoinRoomRequest(requestInfo, (request, error) =>
                    {
                        this.requestInProgress = false;
                    });
                }
                else
                {
                    this.requestInProgress = false;
                }
            }
        }

        /// <summary>
        /// Wired to sent cells. In single-room mode the id is the invited user's id and roomId
        /// tells the wrapper which invitation to withdraw.
        /// </summary>
        private void OnCancelRequest(string requestId)
        {
            if (this.requestInProgress)
                return;

            this.requestInProgress = true;

            if (this.requestType == TYPE_FRIEND_REQUESTS)
            {
                FIZZSDKWrapper.CancelFriendRequest(requestId, (request, error) =>
                {
                    this.requestInProgress = false;
                });
            }
            else if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                FIZZSDKWrapper.CancelJoinRoomRequest(requestId, (request, error) =>
                {
                    this.requestInProgress = false;
                });
            }
            else if (this.requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
				FIZZSDKWrapper.CancelRoomInviteRequest(requestId, this.roomId, (request, actions, error) =>
				{
					this.requestInProgress = false;
				});
            }
        }

        /// <summary>
        /// Relationship data arriving triggers a full reload, but without the scroll reset, so the
        /// user's position is kept.
        /// </summary>
        private void OnRelationshipsAvailable()
        {
            if (this.requestType == TYPE_FRIEND_REQUESTS)
            {
                LoadUI();
            }
        }

        /// <summary>
        /// Applies each change in place instead of reloading. Added ids are skipped when already
        /// listed, and removing an absent id does nothing. Only the two request lists and
        /// rejections affect this view.
        /// </summary>
        private void OnRelationshipsChanged(List<ELVONORelationshipListChange> changeSet)
        {
            if (this.requestType == TYPE_FRIEND_REQUESTS)
            {
                foreach (var change in changeSet)
                {
                    if (change.ListId == ELVONORelationshipListType.RelationshipListTypeRecievedFriendRequests)
                    {
                        // add to friend request list ..
                        foreach (var friendRequestSender in change.AddedUsers)
                        {
                            if (receivedRequetsList.Contains(friendRequestSender) == false)
                            {
                                receivedRequetsList.Add(friendRequestSender);
                            }
                        }

                        // remove from friend request list ..
                        foreach (var friendRequestSender in change.RemovedUsers)
                        {
                            receivedRequetsList.Remove(friendRequestSender);
                        }
                    }
                    else if (change.ListId == ELVONORelationshipListType.RelationshipListTypeSentFriendRequests)
                    {
                        // add to friend sent request list ..
                        foreach (var sentFriendRequest in change.AddedUsers)
                        {
                            if (sentRequestsList.Contains(sentFriendRequest) == false)
                            {
                                sentRequestsList.Add(sentFriendRequest);
                            }
                        }

                        // remove from friend sent request list ..
                        foreach (var sentFriendRequest in change.RemovedUsers)
                        {
                            sentRequestsList.Remove(sentFriendRequest);
                        }
                    }
                    else if (change.ListId == ELVONORelationshipListType.RelationshipListTypeRejectedByOthers)
                    {
                        // A rejection removes the user from the sent list and shows a toast with
                        // their nick; the toast is skipped when the profile or toast view is
                        // unavailable, but the removal still happens.
                        foreach (var rejectedFriendRequest in change.AddedUsers)
                        {
                            this.sentRequestsList.Remove(rejectedFriendRequest);

                            var user = FIZZSDKWrapper.GetProfile(rejectedFriendRequest);
                            if (user != null && FIZZUISDK.Instance.ToastView != null)
                            {
                                FIZZUISDK.Instance.ToastView.Show(string.Format(Registry.localization.GetText("RelationShipChange_RejectedByOthers"), user.Nick));
                            }
                        }
                    }
                }

                // One refresh after the whole change set, whatever it contained.
                scrollRect.RefreshContent();
            }
        }

        /// <summary>
        /// Only the all-rooms mode lists invitations by room id; a room already listed causes no
        /// refresh.
        /// </summary>
        private void OnRoomInviteReceived(ELVONORoom room)
        {
            if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                if (this.receivedRequetsList.Contains(room.RoomId) == false)
                {
                    this.receivedRequetsList.Add(room.RoomId);
                    this.scrollRect.RefreshContent();
                }
            }
        }
        
        /// <summary>
        /// The received list is tried first, and the sent list only when the received list held no
        /// such id. If neither list held the room, the method returns before any toast. Otherwise
        /// the toast text follows the room's new user status, and other statuses show nothing.
        /// </summary>
        private void OnJoinRequestUpdated(ELVONORoom room)
        {
            if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                bool refresh = false;

                // incoming invitation was cancelled ..
                refresh = this.receivedRequetsList.Remove(room.RoomId);

                // in case, request was outgoing join request ..
                if (refresh == false)
                    refresh = this.sentRequestsList.Remove(room.RoomId);

                if (refresh)
                    this.scrollRect.RefreshContent();
                else
                    return;

                if (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusAdminCanceledJoinRequest)
                {
                    if (FIZZUISDK.Instance.ToastView != null)
                    {
                        FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("JoinRequest_AdminCanceledJoinRequest"));
                    }
                }
                else if (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected)
                {
                    if (FIZZUISDK.Instance.ToastView != null)
                    {
                        FIZZUISDK.Instance.ToastView.Show(Registry.localization.GetText("JoinRequest_JoinRequestRejected"));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same received-then-sent removal as above, but refreshes whether or not anything
        /// was removed.
        /// </summary>
        private void OnRoomDeleted(ELVONORoom room)
        {
            if (this.requestType == TYPE_ROOM_REQUESTS)
            {
                bool refresh = false;

                // incoming invitation was cancelled ..
                refresh = this.receivedRequetsList.Remove(room.RoomId);

                // in case, request was outgoing join request ..
                if (refresh == false)
                    refresh = this.sentRequestsList.Remove(room.RoomId);

                this.scrollRect.RefreshContent();
            }
        }

		/// <summary>
		/// The payload is ignored. Both single-room lists are rebuilt from the wrapper, because the
		/// sent list is rebuilt as well.
		/// </summary>
		private void OnPendingJoinRoomRequestsUpdated(List<ELVONOPendingJoinRoomRequestInfo> requests)
		{
            if (this.requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                LoadPendingSpecificRoomRequests();
                this.scrollRect.RefreshContent();
            }
		}

        /// <summary>
        /// Only a cancelled invitation for the room on screen removes that user's sent row.
        /// </summary>
        private void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction cancelRoomInviteAction, ELVONORoom room)
        {
            if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                if (this.roomId == cancelRoomInviteAction.RoomId)
                {
                    this.sentRequestsList.Remove(cancelRoomInviteAction.InviteUserId);
                    this.scrollRect.RefreshContent();
                }
            }
        }

        /// <summary>
        /// A user declining an invitation to the room on screen drops that user from the sent
        /// invitations.
        /// </summary>
        private void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
        {
            if (this.requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                if (this.roomId == action.RoomId)
                {
                    sentRequestsList.Remove(action.UserId);
                    this.scrollRect.RefreshContent();
                }
            }
        }

        /// <summary>
        /// Users who joined the room on screen no longer have an outstanding invitation, so each
        /// one leaves the sent list before a single refresh.
        /// </summary>
        private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            if (this.requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                if (this.roomId == action.RoomId)
                {
                    foreach (var user in action.AddedUsers)
                    {
                        sentRequestsList.Remove(user.UserId);
                    }

                    this.scrollRect.RefreshContent();
                }
            }
        }

        #region Implement of ICustomScrollDataSource

        /// <summary>
        /// Reuses obj when the scroll rect passes one and otherwise clones the prefab for itemType,
        /// then binds it. With 2 sent and 3 received, index 0 is the sent header, 1–2 are sent
        /// cells, 3 is the received header and 4–6 are received cells.
        /// </summary>
        GameObject ICustomScrollRectDataSource.GetListItem(int index, int itemType, GameObject obj)
        {
            if (obj == null)
            {
                if (itemType == 0 || itemType == 1)
                {
                    obj = GameObject.Instantiate(requestHeaderCell.gameObject);
                }
                else if (itemType == 2)
                {
                    obj = GameObject.Instantiate(requestSentCell.gameObject);
                }
                else if (itemType == 3)
                {
                    obj = GameObject.Instantiate(requestReceivedCell.gameObject);
                }
            }

            if (itemType == 0)
            {
                var entry = obj.GetComponent<UIRequestHeader>();

                if (requestType == TYPE_FRIEND_REQUESTS)
                {
                    entry.TitleLabel.text = Registry.localization.GetText("Friends_TitleRequestSent");
                }
                else if (requestType == TYPE_ROOM_REQUESTS)
                {
                    entry.TitleLabel.text = Registry.localization.GetText("Group_JoinRequests");
                }
				else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
				{
					entry.TitleLabel.text = Registry.localization.GetText("Group_InvitationsSent");
				}

                // A zero count shows as an empty label instead of "0".
                entry.CountLabel.text = sentRequestsList.Count > 0 ? sentRequestsList.Count.ToString() : string.Empty;
            }
            else if (itemType == 1)
            {
                var entry = obj.GetComponent<UIRequestHeader>();

                if (requestType == TYPE_FRIEND_REQUESTS)
                {
                    entry.TitleLabel.text = Registry.localization.GetText("Friends_TitleRequestReceived");
                }
                else if (requestType == TYPE_ROOM_REQUESTS)
                {
                    entry.TitleLabel.text = Registry.localization.GetText("Group_InvitationsReceived");
                }
				else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
				{
					entry.TitleLabel.text = Registry.localization.GetText("Group_JoinRequests");
				}

                entry.CountLabel.text = receivedRequetsList.Count > 0 ? receivedRequetsList.Count.ToString() : string.Empty;
            }
            else if (itemType == 2)
            {
                var entry = obj.GetComponent<UIRequestSentCell>();
                // Index 0 is the sent header, so the first sent cell at index 1 maps to list
                // position 0.
                entry.SetPendingRequest(sentRequestsList[index - 1], requestType);
                // Plain assignment replaces any handler from an earlier binding, so a reused cell
                // fires only this view's handler once.
                entry.OnCancelRequestAction = OnCancelRequest;
            }
            else if (itemType == 3)
            {
                var entry = obj.GetComponent<UIRequestReceivedCell>();
                // Subtracts the sent rows and both headers: with 2 sent, index 4 gives 4 - 2 - 2 =
                // 0, the first received id.
                entry.SetPendingRequest(receivedRequetsList[index - sentRequestsList.Count - 2], requestType);

                entry.OnAcceptRequestAction = OnAcceptRequest;
                entry.OnRejectRequestAction = OnRejectRequest;
            }

            return obj;
        }

        int ICustomScrollRectDataSource.GetItemCount()
        {
            // The two headers always count, so an empty view still has two rows.
            return sentRequestsList.Count + receivedRequetsList.Count + 2;
        }

        int ICustomScrollRectDataSource.GetItemType(int index)
        {
            // Checks run in order: the sent header at 0, the received header at sent count + 1,
            // then the two cell ranges. With 2 sent and 3 received, index 3 is type 1 and index 6
            // is type 3.
            if (index == 0)
            {
                return 0;
            }
            else if (index == sentRequestsList.Count + 1)
            {
                return 1;
            }
            else if (index > 0 && index < sentRequestsList.Count + 1)
            {
                return 2;
            }
            else if (index > (sentRequestsList.Count + 1) && index < (sentRequestsList.Count + receivedRequetsList.Count + 2))
            {
                return 3;
            }

            // Indexes outside 0 to count - 1 return -1.
            return -1;
        }

        #endregion
    }
}
