/*
 * Turns each SDK operation into a call on the bridge object from ELVONOBridge.Instance, in one of
 * three forms. Call sends a method name with plain arguments; Query sends a name with a JSON
 * argument object and either returns a typed result or passes it to an ack; CreateRequest builds a
 * request from a JSON object, and Process later sends it. Args and Request build those JSON
 * objects from key and value pairs, and Request also stores the operation name under op. Several
 * helpers layer null handling on top of a single query, and nothing is cached here, so each getter
 * asks the bridge again.
 */
using System;
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Bridge;
using ELVONO.Bridge.Android;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Utils;

namespace ELVONO.Managers
{
    /// <summary>
    /// What FIZZSDK forwards to. Getters ask the chat service through the Java side and return
    /// what it holds now. Create methods have the Java side build and keep a request, with the
    /// action it stands for where there is one; nothing is sent. Process methods send it; ack gets
    /// the request as updated by the service, the action the service recorded, and an error or null.
    /// </summary>
    internal static class ELVONOBridgeManager
    {
        /// <summary>
        /// Used when CreateSearchRequest is called without a page size; the overload taking
        /// pageSize accepts any other value.
        /// </summary>
        private const int DEFAULT_SEARCH_PAGE_SIZE = 20;
        /// <summary>
        /// Key under which Request and CreateRoomSettingsRequest store the operation name.
        /// </summary>
        private const string OP = "op";
        // ELVONORoomSettingsActionImpl's updatedProperties bits.
        private const int ROOM_NAME = 1, ROOM_AVATAR = 2, ROOM_PASSWORD = 4, ROOM_SETTINGS = 8, ROOM_USER_LIMIT = 16;
        // ELVONOUpdateProfileRequestImpl's updatedProperties bits.
        private const int PROFILE_MOOD = 1, PROFILE_NICK = 8, PROFILE_AVATAR = 16;

        /// <summary>
        /// Read on every use rather than stored, so each call goes to whatever
        /// ELVONOBridge.Instance is at that moment.
        /// </summary>
        private static ELVONOBridgeImpl Native { get { return ELVONOBridge.Instance; } }

        public static void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack) { Native.Initialize(config, ack); }
        /// <summary>
        /// The bridge's int is cast straight to the enum, so a number the enum does not name still
        /// comes back as that value.
        /// </summary>
        public static ELVONOInitializationState GetInitializationState() { return (ELVONOInitializationState)Native.Call<int>("getInitializationState"); }
        public static void SetLogLevel(ELVONOLogLevel logLevel) { Native.Call("setLogLevel", (int)logLevel); }
        public static bool IsConnected() { return Native.Call<bool>("isConnected"); }
        public static bool Shutdown() { return Native.Call<bool>("shutdown"); }
        public static void ClearDB() { Native.Call("clearDB"); }
        public static void ShowRegisterView(string callbackUrl) { Native.Call("showRegisterView", callbackUrl); }
        public static void ShowLoginView(string callbackUrl) { Native.Call("showLoginView", callbackUrl); }

        public static void CreateOrFindUser(string clientSecret, string appId, string gameUserId, FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONOError> ack)
        {
            // The JSON keys differ from the parameter names: appId goes out as gameId and
            // gameUserId as userId, and the environment enum reaches the default branch of Args
            // and is sent as its number.
            Native.Query("token", Args("clientSecret", clientSecret, "gameId", appId, "userId", gameUserId, "sdkEnvironment", sdkConnectEnvironment), ack);
        }

        /// <summary>
        /// Args() with no pairs sends an empty JSON object.
        /// </summary>
        public static void FetchElvonoStatus(Action<ELVONOStatus, ELVONOError> ack) { Native.Query("status", Args(), ack); }

        #region Profiles
        public static ELVONOUserProfile GetMyProfile() { return Native.Query<ELVONOUserProfile>("me", Args()); }
        public static ELVONOUserProfile GetProfileById(string profileId) { return Native.Query<ELVONOUserProfile>("profile", Args("userId", profileId)); }

        /// <summary>
        /// The parts of the current user's profile read empty or false before signing in.
        /// </summary>
        public static string GetUserId() { var me = GetMyProfile(); return me != null ? me.UserId : string.Empty; }
        /// <summary>
        /// Each of these getters fetches the whole profile again through GetMyProfile, so reading
        /// id, nick and mood costs three queries; a caller needing several fields can read them
        /// from one GetMyProfile result.
        /// </summary>
        public static string GetUserMood() { var me = GetMyProfile(); return me != null ? me.UserMood : string.Empty; }
        public static string GetUserNick() { var me = GetMyProfile(); return me != null ? me.Nick : string.Empty; }
        public static bool IsAnonymousUser() { var me = GetMyProfile(); return me != null && me.IsAnonymous; }
        public static bool IsPrivilegedUser() { var me = GetMyProfile(); return me != null && me.IsPrivileged; }

        /// <summary>
        /// Key and bit differ per field: nick uses "nick" with bit 8, mood uses "status" with bit
        /// 1, and avatar uses "avatar" with bit 16.
        /// </summary>
        public static void CreateUpdateProfileNickRequest(string nick, out IFIZZUpdateProfileRequest request) { CreateUpdateProfileRequest(PROFILE_NICK, "nick", nick, out request); }
        public static void CreateUpdateProfileMoodRequest(string mood, out IFIZZUpdateProfileRequest request) { CreateUpdateProfileRequest(PROFILE_MOOD, "status", mood, out request); }
        public static void CreateUpdateProfileAvatarRequest(ELVONOAvatarInfo avatar, out IFIZZUpdateProfileRequest request) { CreateUpdateProfileRequest(PROFILE_AVATAR, "avatar", avatar, out request); }
        public static void ProcessUpdateProfileRequest(IFIZZUpdateProfileRequest request, Action<IFIZZUpdateProfileRequest, ELVONOError> ack) { Native.Process(request, ack); }

        private static void CreateUpdateProfileRequest(int property, string key, object value, out IFIZZUpdateProfileRequest request)
        {
            // Produces {"updatedProperties": property, "profileSettings": {key: value}, "op":
            // "updateProfile"}; the changed field sits one level down, inside profileSettings,
            // unlike room settings.
            Native.CreateRequest(Request("updateProfile", "updatedProperties", property, "profileSettings", Args(key, value)), out request);
        }

        /// <summary>
        /// userIds becomes a JSON string array through the List&lt;string&gt; branch of Args.
        /// </summary>
        public static void CreateFetchUserProfilesRequest(List<string> userIds, out IFIZZFetchUserProfilesRequest request) { Native.CreateRequest(Request("fetchProfiles", "userIds", userIds), out request); }
        public static void ProcessFetchUserProfilesRequest(IFIZZFetchUserProfilesRequest request, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack) { Native.Process(request, ack); }
        #endregion

        #region App meta, languages and stickers
        public static ELVONOAppMeta GetAppMeta() { return Native.Query<ELVONOAppMeta>("appMeta", Args()); }

        public static List<ELVONOAvatarInfo> GetAvatarsList()
        {
            var meta = GetAppMeta();
            // With no app meta a new empty list is returned so callers can loop without a null
            // check; otherwise meta.Avatars is returned as it is.
            return meta != null ? meta.Avatars : new List<ELVONOAvatarInfo>();
        }

        public static bool IsAutoTranslationEnabled() { return Native.Query<bool>("autoTranslation", Args()); }
        /// <summary>
        /// Goes through Query&lt;bool&gt; and drops the result, so this method reports nothing back
        /// to its caller.
        /// </summary>
        public static void SetAutoTranslation(bool autoTranslate) { Native.Query<bool>("setAutoTranslation", Args("enabled", autoTranslate)); }
        public static ELVONOLanguage GetChatLanguage() { return Native.Query<ELVONOLanguage>("chatLanguage", Args()); }
        public static List<ELVONOLanguage> GetSupportedChatLanguages() { return Native.Query<List<ELVONOLanguage>>("languages", Args()); }
        /// <summary>
        /// Only the language's LangType is sent, not the whole language model, and the bool result
        /// is dropped.
        /// </summary>
        public static void UpdateChatLanguage(ELVONOLanguage chatLanguage) { Native.Query<bool>("setChatLanguage", Args("langType", chatLanguage.LangType)); }

        /// <summary>
        /// Others' messages can be translated when the app has translation.
        /// </summary>
        public static bool IsTranslatableChatMessageAction(IFIZZChatMessageAction message)
        {
            // App meta is fetched again on every call, so checking a list of messages costs one
            // query per message.
            var meta = GetAppMeta();
            return meta != null && meta.IsTranslationEnabled && !message.IsSelfAction;
        }

        public static void CreateTranslateMessageRequest(IFIZZChatMessageAction message, out IFIZZActionRequest request)
        {
            // Only the room id and the message's ObjectId are sent; the message text is not part
            // of the request.
            Native.CreateRequest(Request("translate", "roomId", message.RoomId, "actionId", message.ObjectId), out request);
        }

        public static void ProcessTranslateMessageRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack) { Native.Process(request, ack); }

        public static List<IFIZZStickerPackItem> GetStickerPacks() { return Native.Query<List<IFIZZStickerPackItem>>("stickerPacks", Args()); }
        /// <summary>
        /// Unlike GetSticker, a pack's stickers come back through ack rather than as a return
        /// value.
        /// </summary>
        public static void FetchStickers(string packId, Action<List<IFIZZSticker>, ELVONOError> ack) { Native.Query("stickers", Args("packId", packId), ack); }
        public static IFIZZSticker GetSticker(string stickerId) { return Native.Query<IFIZZSticker>("stickerById", Args("stickerId", stickerId)); }
        #endregion

        #region Search
        /// <summary>
        /// Delegates with DEFAULT_SEARCH_PAGE_SIZE, so the request carries pageSize 20 and page 0.
        /// </summary>
        public static void CreateSearchRequest(string name, ELVONOSearchType type, out IFIZZSearchRequest request) { CreateSearchRequest(name, type, DEFAULT_SEARCH_PAGE_SIZE, out request); }

        public static void CreateSearchRequest(string name, ELVONOSearchType type, int pageSize, out IFIZZSearchRequest request)
        {
            // type is an enum, so Args sends it as its number; page always starts at 0 here.
            Native.CreateRequest(Request("search", "name", name, "type", type, "pageSize", pageSize, "page", 0), out request);
        }

        /// <summary>
        /// Processing starts again at the first page; SearchNextPage goes on from the last one.
        /// </summary>
        public static void ProcessSearchRequest(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack) { Native.Process(request, ack, Args("page", 0)); }
        /// <summary>
        /// Unlike ProcessSearchRequest it passes no page override, so whatever page the request
        /// holds is used.
        /// </summary>
        public static void SearchNextPage(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack) { Native.Process(request, ack); }
        #endregion

        #region Rooms
        public static List<ELVONORoom> GetRooms() { return Native.Query<List<ELVONORoom>>("rooms", Args()); }
        /// <summary>
        /// The same "rooms" query as the overload above, narrowed by a "type" key holding the
        /// enum's number.
        /// </summary>
        public static List<ELVONORoom> GetRooms(ELVONORoomType type) { return Native.Query<List<ELVONORoom>>("rooms", Args("type", type)); }
        public static ELVONORoom GetRoom(string roomId) { return Native.Query<ELVONORoom>("room", Args("roomId", roomId)); }
        public static ELVONORoom GetPrivateChatRoom(string userId) { return Native.Query<ELVONORoom>("privateRoom", Args("userId", userId)); }

        public static string GetPrivateChatRoomPartnerUserId(ELVONORoom room)
        {
            string me = GetUserId();
            // Takes the first member whose ProfileId differs from the current user's id, so a room
            // whose members all carry that id yields null; before sign-in the comparison is
            // against string.Empty.
            var partner = room.MembersList.Find(member => member.ProfileId != me);
            return partner != null ? partner.ProfileId : null;
        }

        public static List<ELVONOUserInRoom> GetMemberList(string roomId) { return Native.Query<List<ELVONOUserInRoom>>("members", Args("roomId", roomId)); }
        public static List<IFIZZAction> GetActionsList(string roomId) { return Native.Query<List<IFIZZAction>>("actions", Args("roomId", roomId)); }

        public static IFIZZAction GetLatestAction(string roomId)
        {
            var actions = GetActionsList(roomId);
            // The last element is treated as the latest, which takes the list to be oldest first;
            // an empty list gives null.
            return actions.Count > 0 ? actions[actions.Count - 1] : null;
        }

        public static bool IsUnreadActionsExist(string roomId) { return Native.Query<bool>("unread", Args("roomId", roomId)); }
        /// <summary>
        /// actionsId becomes a JSON string array, and the bool result is dropped.
        /// </summary>
        public static void MarkActionsAsRead(string roomId, List<string> actionsId) { Native.Query<bool>("markRead", Args("roomId", roomId, "actionIds", actionsId)); }

        /// <summary>
        /// True when the room is known; its history is then announced through OnRoomHistoryUpdate.
        /// </summary>
        public static bool FetchRoomHistory(string roomId) { return Native.Query<bool>("fetchHistory", Args("roomId", roomId)); }

        /// <summary>
        /// Goes through Call with the room id as a plain argument, not inside a JSON object.
        /// </summary>
        public static void Purge(string roomId) { Native.Call("purge", roomId); }

        public static void CreateChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings, List<string> memberList, string password, ELVONOAvatarInfo avatar, int userLimit, out IFIZZCreateRoomRequest request)
        {
            // All six values go into one JSON object under op "createRoom"; settings is sent as a
            // number, avatar is converted by Args by its type, and a null password or avatar is
            // added as a null node.
            Native.CreateRequest(Request("createRoom", "name", roomName, "roomSettings", settings, "members", memberList, "password", password, "avatar", avatar, "userLimit", userLimit), out request);
        }

        public static void CreatePrivateChatRoomCreationRequest(string userId, out IFIZZCreateRoomRequest request) { Native.CreateRequest(Request("createPrivateRoom", "userId", userId), out request); }
        public static void ProcessChatRoomCreationRequest(IFIZZCreateRoomRequest request, Action<IFIZZCreateRoomRequest, ELVONOError> ack) { Native.Process(request, ack); }

        public static void CreateJoinRoomRequest(string roomId, out IFIZZJoinRoomRequest request) { Native.CreateRequest(Request("joinRoom", "roomId", roomId), out request); }
        /// <summary>
        /// Differs from the overload above only by the added password key.
        /// </summary>
        public static void CreateJoinRoomRequest(string roomId, string password, out IFIZZJoinRoomRequest request) { Native.CreateRequest(Request("joinRoom", "roomId", roomId, "password", password), out request); }
        public static void ProcessJoinRoomRequest(IFIZZJoinRoomRequest request, Action<IFIZZJoinRoomRequest, ELVONOError> ack) { Native.Process(request, ack); }

        public static void CreateDeleteRoomRequest(string roomId, out IFIZZDeleteRoomRequest request) { Native.CreateRequest(Request("deleteRoom", "roomId", roomId), out request); }
        public static void ProcessDeleteRoomRequest(IFIZZDeleteRoomRequest request, Action<IFIZZDeleteRoomRequest, ELVONOError> ack) { Native.Process(request, ack); }

        /// <summary>
        /// The three differ by op and by the roomStatus they send: accept sends
        /// RoomUserStatusJoined, while reject and cancel send RoomUserStatusNone.
        /// </summary>
        public static void CreateAcceptJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request) { CreateUpdateJoinRoomRequest("acceptInvite", roomId, ELVONORoomUserStatus.RoomUserStatusJoined, out request); }
        public static void CreateRejectJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request) { CreateUpdateJoinRoomRequest("rejectInvite", roomId, ELVONORoomUserStatus.RoomUserStatusNone, out request); }
        public static void CreateCancelJoinRoomRequest(string roomId, out IFIZZUpdateJoinRoomRequest request) { CreateUpdateJoinRoomRequest("cancelJoinRequest", roomId, ELVONORoomUserStatus.RoomUserStatusNone, out request); }
        public static void ProcessUpdateJoinRoomRequest(IFIZZUpdateJoinRoomRequest request, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack) { Native.Process(request, ack); }

        private static void CreateUpdateJoinRoomRequest(string op, string roomId, ELVONORoomUserStatus status, out IFIZZUpdateJoinRoomRequest request)
        {
            // op arrives as a parameter and becomes the request's operation name; status is an
            // enum, so Args sends it as a number.
            Native.CreateRequest(Request(op, "roomId", roomId, "roomStatus", status), out request);
        }

        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList(string roomId) { return Native.Query<List<ELVONOPendingJoinRoomRequestInfo>>("pendingJoinRequests", Args("roomId", roomId)); }
        /// <summary>
        /// Without a room id the same query is sent with empty arguments.
        /// </summary>
        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList() { return Native.Query<List<ELVONOPendingJoinRoomRequestInfo>>("pendingJoinRequests", Args()); }
        /// <summary>
        /// Accept and reject send the same info under the same key; only op tells them apart.
        /// </summary>
        public static void CreateAcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo info, out IFIZZUpdatePendingJoinRoomRequest request) { Native.CreateRequest(Request("acceptJoinRequest", "pendingJoinRoomRequest", info), out request); }
        public static void CreateRejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo info, out IFIZZUpdatePendingJoinRoomRequest request) { Native.CreateRequest(Request("rejectJoinRequest", "pendingJoinRoomRequest", info), out request); }
        public static void ProcessPendingJoinRoomRequest(IFIZZUpdatePendingJoinRoomRequest request, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack) { Native.Process(request, ack); }
        #endregion

        #region Room actions
        /// <summary>
        /// Every send in this region puts roomId into the JSON, while the other key differs:
        /// message, data, stickerId, kickedUserId, inviteUserId for cancelling an invite and
        /// invitedUserId for sending one.
        /// </summary>
        public static void CreateChatMessageSendRequest(string message, string roomId, out IFIZZActionRequest request, out IFIZZChatMessageAction action) { Native.CreateRequest(Request("chatMessage", "roomId", roomId, "message", message), out request, out action); }
        public static void ProcessChatMessageSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack) { Native.Process(request, ack); }
        public static void CreateCustomActionSendRequest(string customData, string roomId, out IFIZZActionRequest request, out IFIZZCustomAction action) { Native.CreateRequest(Request("custom", "roomId", roomId, "data", customData), out request, out action); }
        public static void ProcessCustomActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack) { Native.Process(request, ack); }
        public static void CreateStickerActionSendRequest(string stickerId, string roomId, out IFIZZActionRequest request, out IFIZZStickerAction action) { Native.CreateRequest(Request("sticker", "roomId", roomId, "stickerId", stickerId), out request, out action); }
        public static void ProcessStickerActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack) { Native.Process(request, ack); }
        public static void CreateKickUserRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZKickUserAction action) { Native.CreateRequest(Request("kickUser", "roomId", roomId, "kickedUserId", userId), out request, out action); }
        public static void ProcessKickUserRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack) { Native.Process(request, ack); }
        public static void CreateLeaveRoomRequest(string roomId, out IFIZZActionRequest request, out IFIZZLeaveRoomAction action) { Native.CreateRequest(Request("leaveRoom", "roomId", roomId), out request, out action); }
        public static void ProcessLeaveRoomRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack) { Native.Process(request, ack); }
        public static void CreateCancelRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZCancelRoomInviteAction action) { Native.CreateRequest(Request("cancelRoomInvite", "roomId", roomId, "inviteUserId", userId), out request, out action); }
        public static void ProcessCancelRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack) { Native.Process(request, ack); }
        public static void CreateSendRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZRoomInviteAction action) { Native.CreateRequest(Request("sendRoomInvite", "roomId", roomId, "invitedUserId", userId), out request, out action); }
        public static void ProcessSendRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack) { Native.Process(request, ack); }

        public static void CreateUpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting roomSettings, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // A privacy change on its own sets only bit ROOM_SETTINGS, which is 8.
            CreateRoomSettingsRequest(roomId, ROOM_SETTINGS, Args("roomSettings", roomSettings), out request, out action);
        }

        public static void CreateUpdateRoomNameRequest(string roomName, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action) { CreateRoomSettingsRequest(roomId, ROOM_NAME, Args("name", roomName), out request, out action); }
        public static void CreateUpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action) { CreateRoomSettingsRequest(roomId, ROOM_AVATAR, Args("avatar", avatar), out request, out action); }
        public static void CreateUpdateRoomUserLimitRequest(int userLimit, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action) { CreateRoomSettingsRequest(roomId, ROOM_USER_LIMIT, Args("userLimit", userLimit), out request, out action); }

        public static void CreateUpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSettings, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // Password and privacy travel together with bits 4 | 8 = 12, so both fields are
            // flagged as changed in one request.
            CreateRoomSettingsRequest(roomId, ROOM_PASSWORD | ROOM_SETTINGS, Args("password", password, "roomSettings", roomSettings), out request, out action);
        }

        public static void ProcessUpdateRoomSettingsRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack) { Native.Process(request, ack); }

        /// <summary>
        /// Unlike Request, this adds op, roomId and updatedProperties to the object the caller
        /// passed in; each caller builds a new one with Args, so nothing is shared between
        /// requests. A name change ends up as {"name": ..., "op": "roomSettings", "roomId": ...,
        /// "updatedProperties": 1}.
        /// </summary>
        private static void CreateRoomSettingsRequest(string roomId, int updated, JSONClass settings, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            settings.Add(OP, "roomSettings");
            // roomId sits at the top level beside the changed settings, not in a nested object as
            // profile settings are.
            settings.Add("roomId", roomId);
            settings.Add("updatedProperties", new JSONData(updated));
            Native.CreateRequest(settings, out request, out action);
        }
        #endregion

        #region Relationships
        /// <summary>
        /// All eleven relationship changes share op "relationship" with the same userId key; the
        /// change string is the only difference between them.
        /// </summary>
        public static void CreateSendFriendRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("sendFriend", userId, out request); }
        public static void CreateAcceptFriendRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("acceptFriend", userId, out request); }
        public static void CreateRejectFriendRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("rejectFriend", userId, out request); }
        public static void CreateCancelFriendRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("cancelFriend", userId, out request); }
        public static void CreateUnFriendUserRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("unFriend", userId, out request); }
        public static void CreateAddFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("addFavourite", userId, out request); }
        public static void CreateRemoveFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("removeFavourite", userId, out request); }
        public static void CreateFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("follow", userId, out request); }
        public static void CreateUnFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("unFollow", userId, out request); }
        public static void CreateBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("block", userId, out request); }
        public static void CreateUnBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request) { CreateRelationshipRequest("unBlock", userId, out request); }
        public static void ProcessChangeRelationshipRequest(IFIZZChangeRelationshipRequest request, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack) { Native.Process(request, ack); }

        private static void CreateRelationshipRequest(string change, string userId, out IFIZZChangeRelationshipRequest request)
        {
            Native.CreateRequest(Request("relationship", "userId", userId, "change", change), out request);
        }

        /// <summary>
        /// The list type goes out as its enum number under the listId key.
        /// </summary>
        public static ELVONORelationshipList GetRelationshipList(ELVONORelationshipListType type) { return Native.Query<ELVONORelationshipList>("relationships", Args("listId", type)); }

        public static bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type)
        {
            var list = GetRelationshipList(type);
            // A missing list counts as the user not being in it.
            return list != null && list.Users.Contains(userId);
        }
        #endregion

        /// <summary>
        /// Args runs first and op is added last, so Request("deleteRoom", "roomId", "r1") gives
        /// {"roomId": "r1", "op": "deleteRoom"}.
        /// </summary>
        private static JSONClass Request(string op, params object[] keysAndValues)
        {
            var request = Args(keysAndValues);
            request.Add(OP, op);
            return request;
        }

        /// <summary>
        /// A JSON object from keys and values: strings, numbers, enums (as numbers), bools, string
        /// lists, models and JSON nodes.
        /// </summary>
        private static JSONClass Args(params object[] keysAndValues)
        {
            var args = new JSONClass();
            // Testing i + 1 < Length drops a trailing key that has no value: Args("a", 1, "b")
            // yields only a = 1.
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            {
                object value = keysAndValues[i + 1];
                // The cases are tried in order, and anything not matched above the catch-all
                // reaches Convert.ToInt32, which is how ints and enums are sent as numbers; an
                // enum value with underlying number 2 is sent as 2.
                JSONNode node = value switch
                {
                    null => null,
                    string text => text,
                    bool flag => new JSONData(flag),
                    JSONNode json => json,
                    ELVONOObject model => model.ToJson(),
                    List<string> list => FIZZJSONParser.ConvertStringListToJsonArray(list),
                    _ => new JSONData(Convert.ToInt32(value)),
                };
                // Keys are cast to string, so every even-position argument must be a string or the
                // cast throws InvalidCastException.
                args.Add((string)keysAndValues[i], node);
            }
            return args;
        }
    }
}
