using System;
using System.Collections.Generic;

using ELVONO.Models;
using ELVONO.Actions;
using ELVONO.Requests;

namespace ELVONO.Events
{

    /// <summary>
    /// Static hooks for every SDK event. Each one starts as an empty delegate, so raising it with
    /// no subscribers is a no-op and never a null reference. Replacing a field with = drops every
    /// handler already attached, so add with += and remove with -=.
    /// </summary>
    public sealed class ELVONOEvents
    {
        /// <summary>
        /// Called when connected with the server. This means that the SDK is initialized and ready to accept connections.
        /// </summary>
        public static Action OnElvonoConnected = delegate {};

        /// <summary>
        /// Called when disconnected from the server. 
        /// </summary>
        public static Action OnElvonoDisconnected = delegate {};

        /// <summary>
        /// Called when the service status becomes active. Most likely this means that the server is online. You should only communicate with the server after this point.
        /// </summary>
        public static Action<ELVONOStatus> OnServiceActive = delegate {};

        /// <summary>
        /// Called when the service status becomes impending suspension. Most likely this means that the server will be going offline for maintenence shortly. You should stop communicating with the server when you receive this callback.
        /// </summary>
        public static Action<ELVONOStatus> OnServiceSuspensionImminent = delegate {};

        /// <summary>
        /// Called when the service status becomes suspended. Most likely this means that the server is offline for maintenence. You should stop communicating with the server when you receive this callback.
        /// </summary>
        public static Action<ELVONOStatus> OnServiceSuspended = delegate {};

        /// <summary>
        /// Called when the account registration process is successfully completed by the user. 
        /// </summary>
        public static Action<string> OnRegisterSuccess = delegate {};

        /// <summary>
        /// Called when the account registration process is canceled by the user. 
        /// </summary>
        public static Action OnRegisterCancel = delegate {};

        /// <summary>
        /// Called when the account login process is successfully completed by the user. 
        /// </summary>
        public static Action<string> OnLoginSuccess = delegate {};

        /// <summary>
        /// Called when the account login process is canceled by the user. 
        /// </summary>
        public static Action OnLoginCancel = delegate {};

        /// <summary>
        /// Called when the user has joined a room.
        /// </summary>
        public static Action<ELVONORoom> OnRoomJoined = delegate {};

        /// <summary>
        /// Called when the user has created a new room.
        /// </summary>
        public static Action<ELVONORoom> OnRoomCreated = delegate {};

        /// <summary>
        /// Called with the full list of members in the room.
        /// </summary>
        public static Action<ELVONORoom> OnMemberListAvailable = delegate {};

        /// <summary>
        /// Called when room has the specified user capacity.
        /// App can check room users and decide whether they should join room
        /// </summary>
        public static Action<ELVONORoom> OnRoomActive = delegate {};

        /// <summary>
        /// Called when a room invite request is received after the user has pressed the room invite button
        /// </summary>
        public static Action<ELVONORoom> OnRoomInviteReceived = delegate {};

        /// <summary>
        /// Called when a room is deleted.
        /// </summary>
        public static Action<ELVONORoom> OnRoomDeleted = delegate {};

        /// <summary>
        /// Called when pending join room requests are updated
        /// </summary>
        public static Action<List<ELVONOPendingJoinRoomRequestInfo>> OnPendingJoinRoomRequestsUpdated = delegate {};

        /// <summary>
        /// Called when a join request is updated. Due to this update, App should refreh UI if updated join request is for the specified room
        /// </summary>
        public static Action<ELVONORoom> OnJoinRequestUpdated = delegate {};

        /// <summary>
        /// Called when room chat history is updated. 
        /// </summary>
        public static Action<string, ELVONORoom> OnRoomHistoryUpdate = delegate {};

        /// <summary>
        /// Called when a regeneral custom action has been transmitted. 
        /// </summary>
        public static Action<IFIZZCustomAction> OnCustomAction = delegate {};

        /// <summary>
        /// Called when a regeneral sticker message has been sent. 
        /// </summary>
        public static Action<IFIZZStickerAction> OnStickerAction = delegate {};

        /// <summary>
        /// Called when a regeneral chat message has been transmitted.
        /// </summary>
        public static Action<IFIZZChatMessageAction> OnChatMessageAction = delegate {};

        /// <summary>
        /// Called when a user has been kicked from a room. 
        /// </summary>
        public static Action<IFIZZKickUserAction, ELVONORoom> OnKickUserAction = delegate {};

        /// <summary>
        /// Called when a user has been kicked from a room. To other users in the room, it will look like the user left their room on their own. 
        /// </summary>
        public static Action<IFIZZAppKickedUserAction, ELVONORoom> OnAppKickedUserAction = delegate {};

        /// <summary>
        /// Called when any user has joined the room.
        /// </summary>
        public static Action<IFIZZJoinRoomAction, ELVONORoom> OnJoinRoomAction	 = delegate {};
 

        /// <summary>
        /// Called when any user has sent a join request to the room.
        /// </summary>
        public static Action<IFIZZJoinRequestAction, ELVONORoom> OnJoinRoomRequestAction = delegate {};

        /// <summary>
        /// Called when any user has left the room.
        /// </summary>
        public static Action<IFIZZLeaveRoomAction, ELVONORoom> OnLeaveRoomAction = delegate {};

        /// <summary>
        /// Called when a user has removed from a room. To other users in the room, it will look like the user left their room on their own. 
        /// </summary>
        public static Action<IFIZZAppRemovedUserAction, ELVONORoom> OnAppRemovedUserAction = delegate {};

        /// <summary>
        /// Called when room name is updated
        /// </summary>
        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomNameAction = delegate {};

        /// <summary>
        /// Called when room password is updated
        /// </summary>
        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomPasswordAction = delegate {};

        /// <summary>
        /// Called when room settings are updated
        /// </summary>
        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomSettingsAction = delegate {};

        /// <summary>
        /// Called when room limit is updated
        /// </summary>
        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomLimitAction = delegate {};

        /// <summary>
        /// Called when room avatar is updated
        /// </summary>
        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomAvatarAction = delegate {};

        /// <summary>
        /// Called when profile nick, mood of avatar has been changed by user
        /// </summary>
        public static Action<IFIZZUpdateProfileAction> OnUpdateProfileAction = delegate {};

        /// <summary>
        /// Called when a user is invited into a room.
        /// </summary>
        public static Action<IFIZZRoomInviteAction, ELVONORoom> OnRoomInviteAction = delegate {};

        /// <summary>
        /// Called when a user has canceled a room invite. 
        /// </summary>
        public static Action<IFIZZCancelRoomInviteAction, ELVONORoom> OnCancelRoomInviteAction = delegate {};

        /// <summary>
        /// Called when translated chat messages are available. 
        /// </summary>
        public static Action<List<IFIZZChatMessageAction>> OnTranslateChatMessageActions = delegate {};

        /// <summary>
        /// Called when admin user rejects the request for adding user to room.
        /// </summary>
        public static Action<IFIZZAdminRejectedRequestAction, ELVONORoom> OnAdminRejectedRequestAction = delegate {};

        /// <summary>
        /// Called when user cancels the request for the invitation to a room.
        /// </summary>
        public static Action<IFIZZUserCanceledRequestAction, ELVONORoom> OnUserCanceledRequestAction = delegate {};

        /// <summary>
        /// Called when user rejects the invitation.
        /// </summary>
        public static Action<IFIZZUserRejectedInviteAction, ELVONORoom> OnUserRejectedInviteAction = delegate {};

        /// <summary>
        /// Called when on profiles get information from elvono server. 
        /// </summary>
        public static Action<ELVONOUserProfile> OnUpdateProfile = delegate {};

        /// <summary>
        /// Called when profiles get information from elvono server. 
        /// </summary>
        public static Action<List<ELVONOUserProfile>> OnProfilesFetched = delegate {};

        /// <summary>
        /// Called when Nick change is received from Server with reason code
        /// </summary>
        public static Action<string> OnProfileNickUpdate = delegate {};

        /// <summary>
        /// Called when Mood change is received from Server with reason code
        /// </summary>
        public static Action<string> OnProfileMoodUpdate = delegate {};

        /// <summary>
        ///Called when User Avatar change is received from Server with reason code
        /// </summary>
        public static Action<ELVONOAvatarInfo> OnProfileAvatarUpdate = delegate {};

        /// <summary>
        ///Called when search user result is available from Server
        /// </summary>
        public static Action<ELVONOUserSearchResult, IFIZZSearchRequest> OnSearchUserResult = delegate {};

        /// <summary>
        ///Called when search room result is available from Server
        /// </summary>
        public static Action<ELVONORoomSearchResult, IFIZZSearchRequest> OnSearchRoomResult = delegate {};

        /// <summary>
        ///Called when Server send My Relationship information to FZIZ SDK
        /// </summary>
        public static Action OnRelationshipsAvailable = delegate {};

        /// <summary>
        /// Called list of user, who has relationship with me. 
        /// Each Item of this list has relationship update info and Elvono user information
        /// </summary>
        public static Action<List<ELVONORelationshipListChange>> OnRelationshipsChanged = delegate {};
    }
}
