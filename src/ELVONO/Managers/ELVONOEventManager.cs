/*
 * Apart from the FIZZSDK room lookups named in the class summary, every argument passes through
 * unchanged and in the same order. Handlers are grouped by topic: service status, login and
 * registration, profile, relationships, room history, chat and room actions, room lifecycle,
 * pending join requests and search. The class keeps no state and needs no call order. Each method
 * is one direct call that runs on whichever thread invoked it.
 */
using System.Collections.Generic;
using UnityEngine;
using ELVONO.Models;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Requests;

namespace ELVONO.Managers 
{ 
	/// <summary>
	/// Static relay: each method forwards its arguments to the matching ELVONOEvents handler.
	/// Room-scoped handlers also get the room looked up through FIZZSDK by id, so listeners need
	/// not resolve it themselves.
	/// </summary>
	class ELVONOEventManager
	{
        /// <summary>
        /// ELVONO service events
        /// </summary>
        public static void OnElvonoConnected() { ELVONOEvents.OnElvonoConnected(); }
        /// <summary>
        /// Connection events carry no payload. The status handlers below get the same ELVONOStatus
        /// reference that the caller passed.
        /// </summary>
        public static void OnElvonoDisconnected() { ELVONOEvents.OnElvonoDisconnected(); }
        /// <summary>
        /// Active, suspension-imminent and suspended are separate entry points. Nothing here checks
        /// that the status's State matches the method chosen, so the caller's choice alone decides
        /// which handler runs.
        /// </summary>
        public static void OnServiceActive(ELVONOStatus status) { ELVONOEvents.OnServiceActive(status); }
        public static void OnServiceSuspensionImminent(ELVONOStatus status) { ELVONOEvents.OnServiceSuspensionImminent(status); }
        public static void OnServiceSuspended(ELVONOStatus status) { ELVONOEvents.OnServiceSuspended(status); }

        /// <summary>
        /// Login session
        /// </summary>
        public static void OnLoginSuccess(string updatedToken) { ELVONOEvents.OnLoginSuccess(updatedToken); }
        /// <summary>
        /// The success handlers receive the token string exactly as given. The cancel handlers
        /// receive nothing, so a listener cannot learn from these calls why the flow was cancelled.
        /// </summary>
        public static void OnLoginCancel() { ELVONOEvents.OnLoginCancel(); }
        /// <summary>
        /// Registration mirrors login: the token passes through unchanged, and cancel carries no
        /// data.
        /// </summary>
        public static void OnRegisterSuccess(string updatedToken) { ELVONOEvents.OnRegisterSuccess(updatedToken); }
        public static void OnRegisterCancel() { ELVONOEvents.OnRegisterCancel(); }

        /// <summary>
        /// User profile
        /// </summary>
        public static void OnUpdateProfile(ELVONOUserProfile profile) { ELVONOEvents.OnUpdateProfile(profile); }
        /// <summary>
        /// The list reference is forwarded as is, so a handler that modifies it also changes the
        /// caller's list.
        /// </summary>
        public static void OnProfilesFetched(List<ELVONOUserProfile> profiles) { ELVONOEvents.OnProfilesFetched(profiles); }
        /// <summary>
        /// Nick and mood updates pass bare strings, and avatar updates pass the avatar model,
        /// rather than a whole refreshed ELVONOUserProfile.
        /// </summary>
        public static void OnProfileNickUpdate(string nick) { ELVONOEvents.OnProfileNickUpdate(nick); }
        public static void OnProfileMoodUpdate(string mood) { ELVONOEvents.OnProfileMoodUpdate(mood); }
        public static void OnProfileAvatarUpdate(ELVONOAvatarInfo avatar) { ELVONOEvents.OnProfileAvatarUpdate(avatar); }

        /// <summary>
        /// Relationship
        /// </summary>
        public static void OnRelationshipsAvailable() { ELVONOEvents.OnRelationshipsAvailable(); }
        /// <summary>
        /// OnRelationshipsAvailable carries no data, while this method passes the list of changes.
        /// Both go straight through.
        /// </summary>
        public static void OnRelationshipsChanged(List<ELVONORelationshipListChange> updatedRelations) { ELVONOEvents.OnRelationshipsChanged(updatedRelations); }

        /// <summary>
        /// Room related
        /// </summary>
        public static void OnRoomHistoryUpdate(string roomId) { ELVONOEvents.OnRoomHistoryUpdate(roomId, FIZZSDK.GetRoom(roomId)); }


        /// <summary>
        /// Custom, sticker and chat message actions are forwarded without a room lookup, so their
        /// handlers get the action alone.
        /// </summary>
        public static void OnCustomAction(IFIZZCustomAction action) { ELVONOEvents.OnCustomAction(action); }
        public static void OnStickerAction(IFIZZStickerAction action) { ELVONOEvents.OnStickerAction(action); }
        public static void OnChatMessageAction(IFIZZChatMessageAction action) { ELVONOEvents.OnChatMessageAction(action); }
        /// <summary>
        /// For each room-taking handler from here on, FIZZSDK.GetRoom runs at forwarding time. The
        /// action is dereferenced for RoomId before the handler runs, so it must not be null.
        /// </summary>
        public static void OnKickUserAction(IFIZZKickUserAction action) { ELVONOEvents.OnKickUserAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnAppKickedUserAction(IFIZZAppKickedUserAction action) { ELVONOEvents.OnAppKickedUserAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnJoinRoomAction(IFIZZJoinRoomAction action) { ELVONOEvents.OnJoinRoomAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnJoinRoomRequestAction(IFIZZJoinRequestAction action) { ELVONOEvents.OnJoinRoomRequestAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnLeaveRoomAction(IFIZZLeaveRoomAction action) { ELVONOEvents.OnLeaveRoomAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action) { ELVONOEvents.OnAppRemovedUserAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        /// <summary>
        /// Name, password, settings, limit and avatar updates all take IFIZZRoomSettingsAction. The
        /// method the caller picks decides which handler fires, not the action's contents.
        /// </summary>
        public static void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action) { ELVONOEvents.OnUpdateRoomNameAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnUpdateRoomPasswordAction(IFIZZRoomSettingsAction action) { ELVONOEvents.OnUpdateRoomPasswordAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action) { ELVONOEvents.OnUpdateRoomSettingsAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnUpdateRoomLimitAction(IFIZZRoomSettingsAction action) { ELVONOEvents.OnUpdateRoomLimitAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action) { ELVONOEvents.OnUpdateRoomAvatarAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        /// <summary>
        /// Profile update actions skip the room lookup and go through with the action alone.
        /// </summary>
        public static void OnUpdateProfileAction(IFIZZUpdateProfileAction action) { ELVONOEvents.OnUpdateProfileAction(action); }
        public static void OnRoomInviteAction(IFIZZRoomInviteAction action) { ELVONOEvents.OnRoomInviteAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action) { ELVONOEvents.OnCancelRoomInviteAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        /// <summary>
        /// Translated messages arrive as one list and are forwarded in a single call, not one call
        /// per message.
        /// </summary>
        public static void OnTranslateChatMessageActions(List<IFIZZChatMessageAction> actions) { ELVONOEvents.OnTranslateChatMessageActions(actions); }
        public static void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action) { ELVONOEvents.OnAdminRejectedRequestAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action) { ELVONOEvents.OnUserCanceledRequestAction(action, FIZZSDK.GetRoom(action.RoomId)); }
        public static void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action) { ELVONOEvents.OnUserRejectedInviteAction(action, FIZZSDK.GetRoom(action.RoomId)); }

        /// <summary>
        /// Room lifecycle events already carry the ELVONORoom, so no lookup is done.
        /// </summary>
        public static void OnRoomJoined(ELVONORoom room) { ELVONOEvents.OnRoomJoined(room); }
        public static void OnRoomCreated(ELVONORoom room) { ELVONOEvents.OnRoomCreated(room); }
        public static void OnMemberListAvailable(ELVONORoom room) { ELVONOEvents.OnMemberListAvailable(room); }
        public static void OnRoomActive(ELVONORoom room) { ELVONOEvents.OnRoomActive(room); }
        public static void OnRoomInviteReceived(ELVONORoom room) { ELVONOEvents.OnRoomInviteReceived(room); }
        public static void OnRoomDeleted(ELVONORoom room) { ELVONOEvents.OnRoomDeleted(room); }
        public static void OnJoinRequestUpdated(ELVONORoom room) { ELVONOEvents.OnJoinRequestUpdated(room); }
        /// <summary>
        /// Pending join requests arrive as a list of request infos rather than as a room.
        /// </summary>
        public static void OnPendingJoinRoomRequestsUpdated(List<ELVONOPendingJoinRoomRequestInfo> requests) { ELVONOEvents.OnPendingJoinRoomRequestsUpdated(requests); }

        /// <summary>
        /// Search results are passed together with the request that produced them, so a handler can
        /// match each result to its query.
        /// </summary>
        public static void OnSearchUserResult(ELVONOUserSearchResult searchResult, IFIZZSearchRequest searchRequest) { ELVONOEvents.OnSearchUserResult(searchResult, searchRequest); }
        public static void OnSearchRoomResult(ELVONORoomSearchResult searchResult, IFIZZSearchRequest searchRequest) { ELVONOEvents.OnSearchRoomResult(searchResult, searchRequest); }
	}
}
