/*
 * Gives the chat screens one static set of entry points over FIZZSDK. Getters and direct calls
 * pass their arguments straight to the FIZZSDK method of the same name and hand back whatever it
 * returns. Each request method runs the same two steps inside one call: a FIZZSDK Create method
 * fills an out request (and, for room actions, an out action), then the matching FIZZSDK Process
 * method receives that request together with the caller's ack. No state is kept between calls, so
 * every call builds a fresh request, and the caller learns the outcome only through its ack.
 */
using System;
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;

namespace ELVONO
{
    /// <summary>
    /// The chat screens' calls into the SDK: the SDK's getters as they are, and each request in one call (its Create
    /// and Process pair).
    /// </summary>
    public static class FIZZSDKWrapper
    {
        /// <summary>
        /// config and ack are handed on unchanged, so the ELVONOError passed to ack is the only
        /// initialization result a caller of this wrapper gets.
        /// </summary>
        public static void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack) { FIZZSDK.Initialize(config, ack); }
        public static bool IsConnected() { return FIZZSDK.IsConnected(); }
        public static bool IsPrivilegedUser() { return FIZZSDK.IsPrivilegedUser(); }
        public static string GetUserId() { return FIZZSDK.GetUserId(); }
        public static string GetUserNick() { return FIZZSDK.GetUserNick(); }
        public static string GetUserMood() { return FIZZSDK.GetUserMood(); }
        public static ELVONOUserProfile GetMyProfile() { return FIZZSDK.GetMyProfile(); }
        /// <summary>
        /// Differs from GetMyProfile only in taking the id of the user to look up.
        /// </summary>
        public static ELVONOUserProfile GetProfile(string userId) { return FIZZSDK.GetProfile(userId); }
        public static ELVONOAppMeta GetAppMeta() { return FIZZSDK.GetAppMeta(); }
        public static bool IsAutoTranslationEnabled() { return FIZZSDK.IsAutoTranslationEnabled(); }
        public static void SetAutoTranslation(bool autoTranslate) { FIZZSDK.SetAutoTranslation(autoTranslate); }
        /// <summary>
        /// type picks which relationship list is returned; IsUserInRelationshipList below takes the
        /// same type to choose the list it checks.
        /// </summary>
        public static ELVONORelationshipList GetRelationshipList(ELVONORelationshipListType type) { return FIZZSDK.GetRelationshipList(type); }
        public static bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type) { return FIZZSDK.IsUserInRelationshipList(userId, type); }
        /// <summary>
        /// Both overloads return FIZZSDK's list as is; the second narrows it by room type.
        /// </summary>
        public static List<ELVONORoom> GetRooms() { return FIZZSDK.GetRooms(); }
        public static List<ELVONORoom> GetRooms(ELVONORoomType type) { return FIZZSDK.GetRooms(type); }
        public static ELVONORoom GetRoom(string roomId) { return FIZZSDK.GetRoom(roomId); }
        public static ELVONORoom GetPrivateChatRoom(string userId) { return FIZZSDK.GetPrivateChatRoom(userId); }
        /// <summary>
        /// The entries returned here are what AcceptPendingJoinRoomRequest and
        /// RejectPendingJoinRoomRequest further down take as their info argument.
        /// </summary>
        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList(string roomId) { return FIZZSDK.GetPendingJoinRoomRequestInfoList(roomId); }
        public static void MarkActionsAsRead(string roomId, List<string> actionIds) { FIZZSDK.MarkActionsAsRead(roomId, actionIds); }
        /// <summary>
        /// Only the bool is returned here, straight away; the room's history itself is not part of
        /// this method's result.
        /// </summary>
        public static bool FetchRoomHistory(string roomId) { return FIZZSDK.FetchRoomHistory(roomId); }
        /// <summary>
        /// callbackUrl is passed on untouched, as it is for ShowLoginView.
        /// </summary>
        public static void ShowRegisterView(string callbackUrl) { FIZZSDK.ShowRegisterView(callbackUrl); }
        public static void ShowLoginView(string callbackUrl) { FIZZSDK.ShowLoginView(callbackUrl); }

        /// <summary>
        /// request is only ever assigned by the out argument of the Create call, so it is filled
        /// before Process reads it; Process gets that same object along with ack, whose first
        /// argument is typed as the same request interface.
        /// </summary>
        public static void SendFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateSendFriendRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        /// <summary>
        /// Same two steps as SendFriendRequest; only the Create call differs, and all nine
        /// relationship methods here end in ProcessChangeRelationshipRequest with the same ack
        /// type.
        /// </summary>
        public static void AcceptFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateAcceptFriendRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        public static void RejectFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateRejectFriendRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        public static void CancelFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateCancelFriendRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        public static void UnfriendUserRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateUnFriendUserRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        public static void BlockUserRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateBlockUserRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        /// <summary>
        /// Unblocking is its own Create call, not a flag on BlockUserRequest, so the two stay
        /// separate requests with separate acks.
        /// </summary>
        public static void UnBlockUserRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateUnBlockUserRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        public static void AddFavouriteFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateAddFavouriteFriendRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        public static void RemoveFavouriteFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            IFIZZChangeRelationshipRequest request;
            FIZZSDK.CreateRemoveFavouriteFriendRequest(userId, out request);
            FIZZSDK.ProcessChangeRelationshipRequest(request, ack);
        }

        /// <summary>
        /// Only the other user's id is given; this path builds a one-to-one room creation request,
        /// and ack's first argument is typed as the creation request.
        /// </summary>
        public static void PrivateChatRoomCreationRequest(string userId, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            IFIZZCreateRoomRequest request;
            FIZZSDK.CreatePrivateChatRoomCreationRequest(userId, out request);
            FIZZSDK.ProcessChatRoomCreationRequest(request, ack);
        }

        /// <summary>
        /// ack defaults to null so a caller can start the fetch and ignore its outcome; that null
        /// is handed to ProcessFetchUserProfilesRequest as it stands.
        /// </summary>
        public static void FetchUserProfilesRequest(List<string> userIds, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack = null)
        {
            IFIZZFetchUserProfilesRequest request;
            FIZZSDK.CreateFetchUserProfilesRequest(userIds, out request);
            FIZZSDK.ProcessFetchUserProfilesRequest(request, ack);
        }

        public static void SearchUsersRequest(string name, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            IFIZZSearchRequest request;
            // The search type is fixed to SearchTypeFriend and no page size is given, so name is
            // the only thing the caller of SearchUsersRequest chooses.
            FIZZSDK.CreateSearchRequest(name, ELVONOSearchType.SearchTypeFriend, out request);
            FIZZSDK.ProcessSearchRequest(request, ack);
        }

        public static void JoinRoomPublic(string roomId, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZJoinRoomRequest request;
            // The Create overload without a password; JoinRoomInviteOnly reuses this method as a
            // whole.
            FIZZSDK.CreateJoinRoomRequest(roomId, out request);
            FIZZSDK.ProcessJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// An invite-only room is joined by a request its admins answer.
        /// </summary>
        public static void JoinRoomInviteOnly(string roomId, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // Builds and sends exactly the same request as JoinRoomPublic; nothing in the request
            // marks the room as invite-only.
            JoinRoomPublic(roomId, ack);
        }

        public static void JoinRoomInviteOnlyPassword(string roomId, string password, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZJoinRoomRequest request;
            // The password overload of CreateJoinRoomRequest puts the password into the join
            // request; the ack type matches the other two join methods.
            FIZZSDK.CreateJoinRoomRequest(roomId, password, out request);
            FIZZSDK.ProcessJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// Accept, reject and cancel all end in ProcessUpdateJoinRoomRequest and are told apart
        /// only by which Create method builds the request; each takes just the room id.
        /// </summary>
        public static void AcceptJoinRoomInviteRequest(string roomId, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZUpdateJoinRoomRequest request;
            FIZZSDK.CreateAcceptJoinRoomInviteRequest(roomId, out request);
            FIZZSDK.ProcessUpdateJoinRoomRequest(request, ack);
        }

        public static void RejectJoinRoomInviteRequest(string roomId, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZUpdateJoinRoomRequest request;
            FIZZSDK.CreateRejectJoinRoomInviteRequest(roomId, out request);
            FIZZSDK.ProcessUpdateJoinRoomRequest(request, ack);
        }

        public static void CancelJoinRoomRequest(string roomId, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZUpdateJoinRoomRequest request;
            FIZZSDK.CreateCancelJoinRoomRequest(roomId, out request);
            FIZZSDK.ProcessUpdateJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// These two answer a join request made by someone else, so they take the pending info
        /// entry (as listed by GetPendingJoinRoomRequestInfoList) rather than a room id.
        /// </summary>
        public static void AcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo info, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZUpdatePendingJoinRoomRequest request;
            FIZZSDK.CreateAcceptPendingJoinRoomRequest(info, out request);
            FIZZSDK.ProcessPendingJoinRoomRequest(request, ack);
        }

        public static void RejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo info, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            IFIZZUpdatePendingJoinRoomRequest request;
            FIZZSDK.CreateRejectPendingJoinRoomRequest(info, out request);
            FIZZSDK.ProcessPendingJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// Nick, mood and avatar each get their own request, so changing two profile fields takes
        /// two calls and two acks.
        /// </summary>
        public static void UpdateProfileNickRequest(string value, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            IFIZZUpdateProfileRequest request;
            FIZZSDK.CreateUpdateProfileNickRequest(value, out request);
            FIZZSDK.ProcessUpdateProfileRequest(request, ack);
        }

        public static void UpdateProfileMoodRequest(string value, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            IFIZZUpdateProfileRequest request;
            FIZZSDK.CreateUpdateProfileMoodRequest(value, out request);
            FIZZSDK.ProcessUpdateProfileRequest(request, ack);
        }

        public static void UpdateProfileAvatarRequest(ELVONOAvatarInfo value, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            IFIZZUpdateProfileRequest request;
            FIZZSDK.CreateUpdateProfileAvatarRequest(value, out request);
            FIZZSDK.ProcessUpdateProfileRequest(request, ack);
        }

        /// <summary>
        /// The room-settings Create calls fill both a request and an action, but only the request
        /// goes on to Process and the local action is dropped when the method returns; the settings
        /// action reaches the caller as ack's second argument.
        /// </summary>
        public static void UpdateRoomNameRequest(string name, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZRoomSettingsAction action;
            FIZZSDK.CreateUpdateRoomNameRequest(name, roomId, out request, out action);
            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        public static void UpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting setting, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZRoomSettingsAction action;
            FIZZSDK.CreateUpdateRoomPrivacySettingsRequest(setting, roomId, out request, out action);
            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        /// <summary>
        /// userLimit is handed on without any range check in this method.
        /// </summary>
        public static void UpdateRoomUserLimitRequest(int userLimit, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZRoomSettingsAction action;
            FIZZSDK.CreateUpdateRoomUserLimitRequest(userLimit, roomId, out request, out action);
            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        public static void UpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZRoomSettingsAction action;
            FIZZSDK.CreateUpdateRoomAvatarRequest(avatar, roomId, out request, out action);
            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        /// <summary>
        /// Password and privacy setting go into one request, so both changes share a single ack.
        /// </summary>
        public static void UpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting setting, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZRoomSettingsAction action;
            FIZZSDK.CreateUpdateRoomPasswordRequest(password, setting, roomId, out request, out action);
            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        /// <summary>
        /// Same shape as the settings calls: the action from Create stays local and ack receives
        /// the request, the chat message action and the error.
        /// </summary>
        public static void ChatMessageSendRequest(string message, string roomId, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZChatMessageAction action;
            FIZZSDK.CreateChatMessageSendRequest(message, roomId, out request, out action);
            FIZZSDK.ProcessChatMessageSendRequest(request, ack);
        }

        /// <summary>
        /// Kick, invite, cancel-invite and leave each use their own Create and Process pair, and
        /// each ack's middle argument is typed to that action.
        /// </summary>
        public static void KickUserRequest(string userId, string roomId, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZKickUserAction action;
            FIZZSDK.CreateKickUserRequest(userId, roomId, out request, out action);
            FIZZSDK.ProcessKickUserRequest(request, ack);
        }

        public static void SendRoomInviteRequest(string userId, string roomId, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZRoomInviteAction action;
            FIZZSDK.CreateSendRoomInviteRequest(userId, roomId, out request, out action);
            FIZZSDK.ProcessSendRoomInviteRequest(request, ack);
        }

        /// <summary>
        /// Takes the same user and room ids as SendRoomInviteRequest, in the same order.
        /// </summary>
        public static void CancelRoomInviteRequest(string userId, string roomId, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZCancelRoomInviteAction action;
            FIZZSDK.CreateCancelRoomInviteRequest(userId, roomId, out request, out action);
            FIZZSDK.ProcessCancelRoomInviteRequest(request, ack);
        }

        public static void LeaveRoomRequest(string roomId, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
        {
            IFIZZActionRequest request;
            IFIZZLeaveRoomAction action;
            FIZZSDK.CreateLeaveRoomRequest(roomId, out request, out action);
            FIZZSDK.ProcessLeaveRoomRequest(request, ack);
        }

        /// <summary>
        /// Deleting yields only a request and no action, so its ack takes two arguments, like the
        /// join and relationship acks.
        /// </summary>
        public static void DeleteRoomRequest(string roomId, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            IFIZZDeleteRoomRequest request;
            FIZZSDK.CreateDeleteRoomRequest(roomId, out request);
            FIZZSDK.ProcessDeleteRoomRequest(request, ack);
        }
    }
}
