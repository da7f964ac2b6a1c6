using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Constants;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Managers;
using ELVONO.Requests;
using System;

namespace ELVONO
{
    /// <summary>
    /// Static facade over ELVONOBridgeManager. Every public method forwards its arguments unchanged,
    /// so argument checks, threading and callback timing all belong to the bridge, not to this
    /// class.
    /// </summary>
    public class FIZZSDK
    {
        /// <summary>
        /// Reported as-is through SDKVersion. Change it together with the shipped library so logs
        /// and support reports match the binary.
        /// </summary>
        private static readonly string SDK_VERSION = ELVONOConstants.SDK_Version;

        public static string SDKVersion
        {
            get
            {
                return SDK_VERSION;
            }
        }
        /// <summary>
        /// Initialize the ELVONO SDK 
        /// This is an asynchronous process that might take a while
        /// </summary>
        /// <param name="config">Config instance that contains Token, App Id and optionally Server Addresses.Config can be generated from CreateOrFindUser method</param>
        /// <param name="ack">[ELVONOError]ELVONOError instance that contains error information. null if initialization is successful</param>
        public static void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack)
        {
            // Returns at once. Completion or failure arrives only through ack, so callers should
            // wait for ack, or poll GetInitializationState, before using any other member.
            ELVONOBridgeManager.Initialize(config, ack);
        }

        /// <summary>
        /// Get the state of SDK Initialization
        /// </summary>
        /// <returns>[ELVONOInitializationState]ELVONOInitializationState that identifies the st of the ELVONO SDK.
        /// State might be as follows NotInitialized, Initializing, Initialized and Failed 
        /// </returns>
        public static ELVONOInitializationState GetInitializationState()
        {
            // Lets callers check progress while Initialize is still running, since the call to
            // Initialize itself gives no result.
            return ELVONOBridgeManager.GetInitializationState();
        }

        /// <summary>
        /// Set the log level of the application
        /// </summary>
        /// <param name="logLevel">[ELVONOLogLevel]Log Level that you want to set</param>
        public static void SetLogLevel(ELVONOLogLevel logLevel)
        {
            // Forwarded as given. It can be called before Initialize, since no state is checked
            // here.
            ELVONOBridgeManager.SetLogLevel(logLevel);
        }

        /// <summary>
        /// Check if the user is connected to ELVONO MessagingServer
        /// </summary>
        /// <returns>[bool]True if connected ELVONO Messaging Server, False otherwise</returns>
               
        public static bool IsConnected()
        {
            // Being connected is separate from the initialization state. Check it before sending,
            // because sends can still fail after Initialize has succeeded.
            return ELVONOBridgeManager.IsConnected();
        }

        /// <summary>
        /// Get rooms list that user joined, sorted by room added time descending 
        /// </summary>
        /// <returns>[List < ELVONORoom >]A list of rooms the user has joined, sorted by room added time descending </returns>
        public static List<ELVONORoom> GetRooms()
        {
            // Same order as the GetRooms overload that takes a room type, newest added first.
            return ELVONOBridgeManager.GetRooms();
        }

        /// <summary>
        /// Get the current user's id
        /// </summary>
        /// <returns>[string]Current user's id </returns>
        public static string GetUserId()
        {
            // Read from the signed-in session, so call it only after Initialize has succeeded.
            return ELVONOBridgeManager.GetUserId();
        }

        /// <summary>
        /// Get the current user's Mood
        /// </summary>
        /// <returns>[string]Current user's mood</returns>
        public static string GetUserMood()
        {
            // Reflects the last state the bridge holds. Changes made through
            // ProcessUpdateProfileRequest show up here only after their ack.
            return ELVONOBridgeManager.GetUserMood();
        }

        /// <summary>
        /// Get the current user's nick name 
        /// </summary>
        /// <returns>[string]Current user's nick name </returns>
        public static string GetUserNick()
        {
            // Same source as GetUserMood. An update shows here only once the profile request has
            // been acknowledged.
            return ELVONOBridgeManager.GetUserNick();
        }

        /// <summary>
        /// Check if the current user is an anonymous user
        /// To get profile id via GetUserId()
        /// </summary>
        /// <returns>[bool]True if current user is an anonymous user, False otherwise</returns>
        public static bool IsAnonymousUser()
        {
            // Anonymous users still have a profile id, which GetUserId returns.
            return ELVONOBridgeManager.IsAnonymousUser();
        }
        
        /// <summary>
        /// Check if the current user is a privileged user who can create chat rooms manually
        /// </summary>
        /// <returns>[bool]True if current user is a privileged user</returns>
        public static bool IsPrivilegedUser()
        {
            // Check this before offering manual room creation. Only privileged users can create
            // chat rooms that way.
            return ELVONOBridgeManager.IsPrivilegedUser();
        }

        /// <summary>
        /// Get ELVONOAppMeta for the current game
        /// </summary>
        /// <returns>[ELVONOAppMeta]ELVONOAppMeta instance for the current game</returns>
        public static ELVONOAppMeta GetAppMeta()
        {
            // Holds per-game settings sent by the server, so it is only meaningful after
            // initialization.
            return ELVONOBridgeManager.GetAppMeta();
        }

        /// <summary>
        /// Check if the auto translation is enabled on the current game
        /// </summary>
        /// <returns>[bool]True if auto translation is enabled, False otherwise</returns>
        public static bool IsAutoTranslationEnabled()
        {
            // Reports the game-level setting. SetAutoTranslation below changes the client's
            // choice.
            return ELVONOBridgeManager.IsAutoTranslationEnabled();
        }

        /// <summary>
        /// Forwarded unchanged. Whether it has any effect when IsAutoTranslationEnabled is false is
        /// decided by the bridge.
        /// </summary>
        public static void SetAutoTranslation(bool autoTranslate)
        {
            ELVONOBridgeManager.SetAutoTranslation(autoTranslate);
        }

        /// <summary>
        /// Check if the action's message can be translated
        /// </summary>
        /// <param name="message">IFIZZChatMessageAction instance that represents a chat message</param>
        /// <returns>[bool]True if the message can be translated, False otherwise</returns>
        public static bool IsTranslatableChatMessageAction(IFIZZChatMessageAction message)
        {
            // Call this before CreateTranslateMessageRequest so that no request is built for a
            // message that cannot be translated.
            return ELVONOBridgeManager.IsTranslatableChatMessageAction(message);
        }

        /// <summary>
        /// Creates IFIZZActionRequest instance for translating a message
        /// </summary>
        /// <param name="message">IFIZZChatMessageAction instance that represents a chat message</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains translation request info</param>
        public static void CreateTranslateMessageRequest(IFIZZChatMessageAction message, out IFIZZActionRequest request)
        {
            // Only builds the request and sends nothing. Pass the request to
            // ProcessTranslateMessageRequest to run it.
            ELVONOBridgeManager.CreateTranslateMessageRequest(message, out request);
        }

        /// <summary>
        ///  Process IFIZZActionRequest instance for translating a message
        /// </summary>
        /// <param name="translateRequest">IFIZZActionRequest instance that contains translation request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains translation request info
        /// ack- IFIZZChatMessageAction instance that represents the translated message
        /// ack- ELVONOError instance that contains error information. null if translation is successful</param>
        public static void ProcessTranslateMessageRequest(IFIZZActionRequest translateRequest, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            // ack gets the same request back, so the caller can match the reply to its request.
            // The translated message is passed separately.
            ELVONOBridgeManager.ProcessTranslateMessageRequest(translateRequest, ack);
        }

        /// <summary>
        ///  Get the language that is used for chat message translations
        /// </summary>
        /// <returns>[ELVONOLanguage]ELVONOLanguage instance that represents app chat language</returns>
        public static ELVONOLanguage GetChatLanguage()
        {
            // Target language for translations. Change it through UpdateChatLanguage, not by
            // editing the returned object.
            return ELVONOBridgeManager.GetChatLanguage();
        }
        
        /// <summary>
        /// Get a list of languages that are supported by the current app
        /// </summary>
        /// <returns>[List < ELVONOLanguage >]A list of language the app supports</returns>
        public static List<ELVONOLanguage> GetSupportedChatLanguages()
        {
            // Choose from this list when calling UpdateChatLanguage.
            return ELVONOBridgeManager.GetSupportedChatLanguages();
        }

        /// <summary>
        /// Update language that is used for the chat message translations
        /// </summary>
        /// <param name="chatLanguage">ELVONOLanguage instance that represents app chat language</param>
        public static void UpdateChatLanguage(ELVONOLanguage chatLanguage)
        {
            // The argument should come from GetSupportedChatLanguages.
            ELVONOBridgeManager.UpdateChatLanguage(chatLanguage);
        }
        /// <summary>
        /// Create IFIZZSearchRequest instance to gather list of rooms.
        /// </summary>
        /// <param name="name">[string]name criteria to be applied to query</param>
        /// <param name="type">[ELVONOSearchType]ELVONOSearchType that specifies search type. Either Public or Friend</param>
        /// <param name="request">[IFIZZSearchRequest]Out parameter IFIZZSearchRequest instance that contains search request info </param>
        public static void CreateSearchRequest(string name, ELVONOSearchType type, out IFIZZSearchRequest request)
        {
            // Uses the bridge's default page size. Use the overload below to set the page size.
            ELVONOBridgeManager.CreateSearchRequest(name, type, out request);
        }

        /// <summary>
        /// Create IFIZZSearchRequest instance to gather list of rooms with specific page size.
        /// </summary>
        /// <param name="name">[string]name criteria to be applied to query</param>
        /// <param name="type">[ELVONOSearchType]Type of search, according to [ELVONOSearchType]</param>
        /// <param name="pageSize">[int]Page size of the search request </param>
        /// <param name="request">[IFIZZSearchRequest]Out parameter IFIZZSearchRequest instance that contains search request info</param>
        public static void CreateSearchRequest(string name, ELVONOSearchType type, int pageSize, out IFIZZSearchRequest request)
        {
            // pageSize sets how many rooms each page returns, both for ProcessSearchRequest and
            // for SearchNextPage.
            ELVONOBridgeManager.CreateSearchRequest(name, type, pageSize, out request);
        }

        /// <summary>
        /// Process IFIZZSearchRequest instance to gather list of rooms.
        /// </summary>
        /// <param name="request">[IFIZZSearchRequest]IFIZZSearchRequest instance that contains search request info</param>
        /// <param name="ack">[IFIZZSearchRequest, ELVONOError]
        /// ack- IFIZZSearchRequest instance that contains search request info, updated after success
        /// ack- ELVONOError instance that contains error information. null if search is successful</param>
        public static void ProcessSearchRequest(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            // The same request object comes back updated in ack. Keep it, because SearchNextPage
            // continues from its state.
            ELVONOBridgeManager.ProcessSearchRequest(request, ack);
        }

        /// <summary>
        /// Search next page with previous search criteria
        /// </summary>
        /// <param name="request">[IFIZZSearchRequest]IFIZZSearchRequest instance that contains search request info</param>
        /// <param name="ack">[IFIZZSearchRequest, ELVONOError]
        /// ack- IFIZZSearchRequest instance that contains search request info, updated after success
        /// ack- ELVONOError instance that contains error information. null if search is successful</param>
        public static void SearchNextPage(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            // Pass the request returned by an earlier ack. That request carries the criteria and
            // the position for the next page.
            ELVONOBridgeManager.SearchNextPage(request, ack);
        }

        /// <summary>
        /// Create IFIZZUpdatePendingJoinRoomRequest instance to accept pending join room request
        /// </summary>
        /// <param name="pendingJoinRoomRequestInfo">ELVONOPendingJoinRoomRequestInfo instance that contains a pending join room request info</param>
        /// <param name="request">[IFIZZUpdatePendingJoinRoomRequest]Out parameter IFIZZUpdatePendingJoinRoomRequest instance that contains pending join room request info</param>
        public static void CreateAcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo, out IFIZZUpdatePendingJoinRoomRequest request)
        {
            // Builds the request only. Send it with ProcessPendingJoinRoomRequest. The info object
            // should come from GetPendingJoinRoomRequestInfoList.
            ELVONOBridgeManager.CreateAcceptPendingJoinRoomRequest(pendingJoinRoomRequestInfo, out request);
        }

        /// <summary>
        /// Create IFIZZUpdatePendingJoinRoomRequest instance to reject pending join room request
        /// </summary>
        /// <param name="pendingJoinRoomRequestInfo">ELVONOPendingJoinRoomRequestInfo instance that contains a pending join room request info</param>
        /// <param name="request">[IFIZZUpdatePendingJoinRoomRequest]Out parameter IFIZZUpdatePendingJoinRoomRequest instance that contains pending join room request info</param>
        public static void CreateRejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo, out IFIZZUpdatePendingJoinRoomRequest request)
        {
            // Counterpart of the accept request. Both go through the same
            // ProcessPendingJoinRoomRequest call.
            ELVONOBridgeManager.CreateRejectPendingJoinRoomRequest(pendingJoinRoomRequestInfo, out request);
        }

        /// <summary>
        /// Process IFIZZUpdatePendingJoinRoomRequest instance to accept/reject pending join room request
        /// </summary>
        /// <param name="request">[IFIZZUpdatePendingJoinRoomRequest]IFIZZUpdatePendingJoinRoomRequest instance that contains pending join room request info</param>
        /// <param name="ack">[IFIZZUpdatePendingJoinRoomRequest, ELVONOError]
        /// ack- IFIZZUpdatePendingJoinRoomRequest instance that contains pending join room request info
        /// ack- ELVONOError instance that contains error information. null if update action is successful</param>
        public static void ProcessPendingJoinRoomRequest(IFIZZUpdatePendingJoinRoomRequest request, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            // The same Process call handles both accept and reject, and the request built earlier
            // decides which one is sent.
            ELVONOBridgeManager.ProcessPendingJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// Get a list of pending join room requests for the given room id
        /// Only manageable rooms will have member manager who can see pending join room requests
        /// </summary>
        /// <param name="roomId">[string]Room Id to fetch pending join room requests</param>
        /// <returns>[List < ELVONOPendingJoinRoomRequestInfo >]A list of pending join room requests</returns>
        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList(string roomId)
        {
            // Only the room's member manager sees entries, so for other users this is expected to
            // be empty.
            return ELVONOBridgeManager.GetPendingJoinRoomRequestInfoList(roomId);
        }

        /// <summary>
        /// Get a list of pending join room requests for all rooms the current user joined
        /// Only manageable rooms will have member manager who can see pending join room requests
        /// </summary>
        /// <returns>[List < ELVONOPendingJoinRoomRequestInfo >]A list of pending join room requests</returns>
        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList()
        {
            // Covers every room the current user has joined, not just one.
            return ELVONOBridgeManager.GetPendingJoinRoomRequestInfoList();
        }

        /// <summary>
        /// Create IFIZZUpdateJoinRoomRequest instance to reject join room invitation request
        /// </summary>
        /// <param name="roomId">[string]Room Id to reject join room invitation</param>
        /// <param name="request">[IFIZZUpdateJoinRoomRequest]Out parameter IFIZZUpdateJoinRoomRequest instance that contains update join room request info</param>
        public static void CreateRejectJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            // Reject, cancel and accept all go through ProcessUpdateJoinRoomRequest.
            ELVONOBridgeManager.CreateRejectJoinRoomInviteRequest(roomId, out request);
        }

        /// <summary>
        /// Create IFIZZUpdateJoinRoomRequest instance to cancel join room request
        /// </summary>
        /// <param name="roomId">[string]Room Id to cancel join room request</param>
        /// <param name="request">[IFIZZUpdateJoinRoomRequest]Out parameter IFIZZUpdateJoinRoomRequest instance that contains update join room request info</param>
        public static void CreateCancelJoinRoomRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            // Withdraws the current user's own join request, as opposed to an invitation received
            // from someone else.
            ELVONOBridgeManager.CreateCancelJoinRoomRequest(roomId, out request);
        }

        /// <summary>
        /// Create IFIZZUpdateJoinRoomRequest instance to accept join room invitation request
        /// </summary>
        /// <param name="roomId">[string]Room Id to accept join room invitation</param>
        /// <param name="request">[IFIZZUpdateJoinRoomRequest]Out parameter IFIZZUpdateJoinRoomRequest instance that contains update join room request info</param>
        public static void CreateAcceptJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            // Accepting an invitation sends no password. Use CreateJoinRoomRequest for joining on
            // the user's own initiative.
            ELVONOBridgeManager.CreateAcceptJoinRoomInviteRequest(roomId, out request);
        }

        /// <summary>
        /// Process IFIZZUpdateJoinRoomRequest instance to accept, reject or cancel join room request
        /// </summary>
        /// <param name="request">[IFIZZUpdateJoinRoomRequest]IFIZZUpdateJoinRoomRequest instance that contains update join room request info</param>
        /// <param name="ack">[IFIZZUpdateJoinRoomRequest, ELVONOError]
        /// ack- IFIZZUpdateJoinRoomRequest instance that contains update join room request info, updated after success
        /// ack- ELVONOError instance that contains error information. null if update action is successful</param>
        public static void ProcessUpdateJoinRoomRequest(IFIZZUpdateJoinRoomRequest request, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            // The request in ack is updated on success, so read the result from it and not from
            // the original reference.
            ELVONOBridgeManager.ProcessUpdateJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZCreateRoomRequest instance to create chat room
        /// </summary>
        /// <param name="roomName">[string]Room name for the new chat room</param>
        /// <param name="settings">[ELVONORoomPrivacySetting]Privacy setting according to ELVONORoomPrivacySetting</param>
        /// <param name="memberList">[List < string >]A list of user ids to be invited when the room is created</param>
        /// <param name="password">[string]Password for the new chat room. Nullable</param>
        /// <param name="avatar">[ELVONOAvatarInfo]ELVONOAvatarInfo that contains avatar info for the new chat room</param>
        /// <param name="userLimit">[int]User limit of the room. Value between 0 and 100 inclusively</param>
        /// <param name="request">[IFIZZCreateRoomRequest]Out parameter IFIZZCreateRoomRequest instance that contains create room request info</param>
        public static void CreateChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings, List<string> memberList, string password, ELVONOAvatarInfo avatar, int userLimit, out IFIZZCreateRoomRequest request)
        {
            // userLimit should be between 0 and 100 inclusive. password may be null. memberList
            // users are invited when the room is created.
            ELVONOBridgeManager.CreateChatRoomCreationRequest(roomName, settings, memberList, password, avatar, userLimit, out request);
        }

        /// <summary>
        /// Create IFIZZCreateRoomRequest instance for 1 on 1 chat room request
        /// </summary>
        /// <param name="userId">[string]User id for 1on1 chat</param>
        /// <param name="request">[IFIZZCreateRoomRequest]Out parameter IFIZZCreateRoomRequest instance that contains create room request info</param>
        public static void CreatePrivateChatRoomCreationRequest(string userId, out IFIZZCreateRoomRequest request)
        {
            // One-on-one room with userId. Check GetPrivateChatRoom first, since such a room may
            // already exist.
            ELVONOBridgeManager.CreatePrivateChatRoomCreationRequest(userId, out request);
        }

        /// <summary>
        /// Process IFIZZCreateRoomRequest instance to create chat room
        /// </summary>
        /// <param name="request">[IFIZZCreateRoomRequest]IFIZZCreateRoomRequest instance that contains create room request info</param>
        /// <param name="ack">[IFIZZCreateRoomRequest, ELVONOError]
        /// ack- IFIZZCreateRoomRequest instance that contains create room request info, updated after request success
        /// ack- ELVONOError instance that contains error information. null if create action is successful</param>
        public static void ProcessChatRoomCreationRequest(IFIZZCreateRoomRequest request, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            // The request is updated after success, and the created room's details are read from
            // the request in ack.
            ELVONOBridgeManager.ProcessChatRoomCreationRequest(request, ack);
        }

        /// <summary>
        /// Get 1 on 1 private chat room for the user id
        /// </summary>
        /// <param name="userId">[string]User id to fetch room info</param>
        /// <returns>[ELVONORoom]ELVONORoom instance that contains 1 on 1 chat room info. Returns null if room does not exist</returns>
        public static ELVONORoom GetPrivateChatRoom(string userId)
        {
            // Returns null if no one-on-one room with this user exists. Use that to decide whether
            // to create one.
            return ELVONOBridgeManager.GetPrivateChatRoom(userId);
        }

        /// <summary>
        /// Get user id for the member who is not the owner fo the room for a given private chat room
        /// </summary>
        /// <param name="room">ELVONORoom instance to get top user id</param>
        /// <returns>[string]User id for the member who is not the owner fo the room. Returns null if the given room type is not private</returns>
        public static string GetPrivateChatRoomPartnerUserId(ELVONORoom room)
        {
            // Returns null for rooms that are not private. Otherwise returns the member who is not
            // the room owner.
            return ELVONOBridgeManager.GetPrivateChatRoomPartnerUserId(room);
        }

        /// <summary>
        /// Get room info for a given room id
        /// </summary>
        /// <param name="roomId">[string]Room Id to fetch room info</param>
        /// <returns>[ELVONORoom]ELVONORoom instance that contains room info for a given room id</returns>
        public static ELVONORoom GetRoom(string roomId)
        {
            // Looked up by room id. The result may be null if the bridge has no such room.
            return ELVONOBridgeManager.GetRoom(roomId);
        }

        /// <summary>
        /// Mark actions as read for a given room id
        /// </summary>
        /// <param name="roomId">[string]Room Id to mark as read</param>
        /// <param name="actionsId">[List < string >]A list of message ids to mark as read</param>
        public static void MarkActionsAsRead(string roomId, List<string> actionsId)
        {
            // actionsId holds message ids from this room only. A single call covers one room.
            ELVONOBridgeManager.MarkActionsAsRead(roomId, actionsId);
        }

        /// <summary>
        /// Get rooms list with given room type, sorted by room added time descending 
        /// </summary>
        /// <param name="type">[ELVONORoomType]ELVONORoomType according to ELVONORoomType</param>
        /// <returns>[List < ELVONORoom >]A list of rooms that matches the given type, sorted by room added time descending</returns>
        public static List<ELVONORoom> GetRooms(ELVONORoomType type)
        {
            // Filtered by type, in the same newest-added-first order as GetRooms().
            return ELVONOBridgeManager.GetRooms(type);
        }

        /// <summary>
        ///  Create IFIZZActionRequest instance to send custom action
        /// </summary>
        /// <param name="customData">[string]Custom data to send. This string data must be a valid JSON string</param>
        /// <param name="roomId">[string]Room Id to send custom data</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains send custom action request info</param>
        /// <param name="action">[IFIZZCustomAction]Out parameter IFIZZCustomAction instance that contains the send custom action info</param>
        public static void CreateCustomActionSendRequest(string customData, string roomId, out IFIZZActionRequest request, out IFIZZCustomAction action)
        {
            // customData must be valid JSON text. Both out values are handed back to the caller,
            // so the caller can show the action before it is acknowledged.
            ELVONOBridgeManager.CreateCustomActionSendRequest(customData, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send custom action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains send custom action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZCustomAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains send custom action request info
        /// ack- IFIZZCustomAction instance that contains the send custom action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessCustomActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
        {
            // ack carries the request, the custom action and the error. On success the error is
            // null.
            ELVONOBridgeManager.ProcessCustomActionSendRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to send sticker action
        /// </summary>
        /// <param name="stickerId">[string]Sticker Id to send sticker action</param>
        /// <param name="roomId">[string]Room Id to send sticker action</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains send sticker action request info</param>
        /// <param name="action">[IFIZZStickerAction]Out parameter IFIZZStickerAction instance that contains send sticker action request info</param>
        public static void CreateStickerActionSendRequest(string stickerId, string roomId, out IFIZZActionRequest request, out IFIZZStickerAction action)
        {
            // Same create-then-process pattern as for custom data. stickerId should come from
            // GetSticker or FetchStickers.
            ELVONOBridgeManager.CreateStickerActionSendRequest(stickerId, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send sticker action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains send sticker action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZStickerAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains send sticker action request info
        /// ack- IFIZZStickerAction instance that contains send sticker action request info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessStickerActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
        {
            // The sticker action in ack lets the caller update the entry it showed early from the
            // out value.
            ELVONOBridgeManager.ProcessStickerActionSendRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to send chat message action
        /// </summary>
        /// <param name="message">[string]Message to send chat action</param>
        /// <param name="roomId">[string]Room Id to send chat action</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains send chat action request info</param>
        /// <param name="action">[IFIZZChatMessageAction]Out parameter IFIZZChatMessageAction instance that contains send chat message action request info</param>
        public static void CreateChatMessageSendRequest(string message, string roomId, out IFIZZActionRequest request, out IFIZZChatMessageAction action)
        {
            // The out action is the local copy of the message. Match it against the action in the
            // ack of ProcessChatMessageSendRequest.
            ELVONOBridgeManager.CreateChatMessageSendRequest(message, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send chat message action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains send chat message action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains send chat message action request info
        /// ack- IFIZZChatMessageAction instance that contains send chat message action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessChatMessageSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            // Runs asynchronously. Until ack reports no error, the message has not been accepted.
            ELVONOBridgeManager.ProcessChatMessageSendRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to send kick user action
        /// User gets kick by the member manager of the room
        /// </summary>
        /// <param name="userId">[string]User Id to kick</param>
        /// <param name="roomId">[string]Room Id to kick users</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains kick user action request info</param>
        /// <param name="action">[IFIZZKickUserAction]Out parameter IFIZZKickUserAction instance that contains kick user action request info</param>
        public static void CreateKickUserRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZKickUserAction action)
        {
            // Only the room's member manager can kick users. For others the ack is expected to
            // carry an error.
            ELVONOBridgeManager.CreateKickUserRequest(userId, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send kick user action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains kick user action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZKickUserAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains kick user action request info
        /// ack- IFIZZKickUserAction instance that contains kick user action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessKickUserRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
        {
            // The ack has the same shape as the other action requests: request, typed action and
            // error.
            ELVONOBridgeManager.ProcessKickUserRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to send leave room action
        /// Current user leaves the room
        /// Leaving 1 on 1 room deletes the room
        /// </summary>
        /// <param name="roomId">[string]Room Id to leave the room</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains leave room action request info</param>
        /// <param name="action">[IFIZZLeaveRoomAction]Out parameter IFIZZLeaveRoomAction instance that contains leave room action request info</param>
        public static void CreateLeaveRoomRequest(string roomId, out IFIZZActionRequest request, out IFIZZLeaveRoomAction action)
        {
            // Leaving a one-on-one room deletes it, so GetPrivateChatRoom will return null for
            // that user afterwards.
            ELVONOBridgeManager.CreateLeaveRoomRequest(roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send leave room action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains leave room action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains leave room action request info
        /// ack- IFIZZLeaveRoomAction instance that contains leave room action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessLeaveRoomRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
        {
            // The error is null on success. After that the room should no longer be in GetRooms.
            ELVONOBridgeManager.ProcessLeaveRoomRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to send cancel room invite action
        /// Member manager of the room can cancel a room invite only if the user hasn't responded yet to the invite
        /// </summary>
        /// <param name="userId">[string]User Id to cancel room invitation</param>
        /// <param name="roomId">[string]Room Id to cancel room invitation</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains cancel room invite action request info</param>
        /// <param name="action">[IFIZZCancelRoomInviteAction]Out parameter IFIZZCancelRoomInviteAction instance that contains cancel room invite action request info</param>
        public static void CreateCancelRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZCancelRoomInviteAction action)
        {
            // Only the member manager can cancel, and only while the invited user has not yet
            // responded.
            ELVONOBridgeManager.CreateCancelRoomInviteRequest(userId, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send cancel room invite action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains cancel room invite action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains cancel room invite action request info
        /// ack- IFIZZCancelRoomInviteAction instance that contains cancel room invite action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessCancelRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            // Fails once the invite has been answered, because it can then no longer be cancelled.
            ELVONOBridgeManager.ProcessCancelRoomInviteRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to send send room invite action
        /// </summary>
        /// <param name="userId">[string]User Id to send room invitation</param>
        /// <param name="roomId">[string]Room Id to send room invitation</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains send room invite action request info</param>
        /// <param name="action">[IFIZZRoomInviteAction]Out parameter IFIZZRoomInviteAction instance that contains send room invite action request info</param>
        public static void CreateSendRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZRoomInviteAction action)
        {
            // Invites userId to roomId. The invitee answers through
            // CreateAcceptJoinRoomInviteRequest or CreateRejectJoinRoomInviteRequest.
            ELVONOBridgeManager.CreateSendRoomInviteRequest(userId, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send room invite action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains send room invite action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZRoomInviteAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains send room invite action request info
        /// ack- IFIZZRoomInviteAction instance that contains send room invite action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessSendRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            // The invite action in ack mirrors the out action returned by
            // CreateSendRoomInviteRequest.
            ELVONOBridgeManager.ProcessSendRoomInviteRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to change room privacy setting action
        /// </summary>
        /// <param name="roomSettings">[ELVONORoomPrivacySetting]ELVONORoomPrivacySetting according to ELVONORoomPrivacySetting</param>
        /// <param name="roomId">[string]Room Id to update privacy setting</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains update room settings action request info</param>
        /// <param name="action">[IFIZZRoomSettingsAction]Out parameter IFIZZRoomSettingsAction instance that contains update room settings action request info</param>
        public static void CreateUpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting roomSettings, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // The settings changes (privacy, name, avatar, user limit, password) all produce
            // IFIZZRoomSettingsAction and are all sent through ProcessUpdateRoomSettingsRequest.
            ELVONOBridgeManager.CreateUpdateRoomPrivacySettingsRequest(roomSettings, roomId, out request, out action);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to change room name action
        /// </summary>
        /// <param name="roomName">[string]New room name to update</param>
        /// <param name="roomId">[string]Room Id to update room name</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains update room settings action request info</param>
        /// <param name="action">[IFIZZRoomSettingsAction]Out parameter IFIZZRoomSettingsAction instance that contains update room settings action request info</param>
        public static void CreateUpdateRoomNameRequest(string roomName, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // Changes only the name. Other settings need their own request.
            ELVONOBridgeManager.CreateUpdateRoomNameRequest(roomName, roomId, out request, out action);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to change room avatar action
        /// </summary>
        /// <param name="avatar">[ELVONOAvatarInfo]ELVONOAvatarInfo that contains new room avatar to update</param>
        /// <param name="roomId">[string]Room Id to update room avatar</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains update room settings info</param>
        /// <param name="action">[IFIZZRoomSettingsAction]Out parameter IFIZZRoomSettingsAction instance that contains update room settings action request info</param>
        public static void CreateUpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // The avatar should be one of the entries from GetAvatarList.
            ELVONOBridgeManager.CreateUpdateRoomAvatarRequest(avatar, roomId, out request, out action);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to change room user limit action
        /// </summary>
        /// <param name="userLimit">[int]New new user limit to update</param>
        /// <param name="roomId">[string]Room Id to update room user limit</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains update room settings action request info</param>
        /// <param name="action">[IFIZZRoomSettingsAction]Out parameter IFIZZRoomSettingsAction instance that contains update room settings action request info</param>
        public static void CreateUpdateRoomUserLimitRequest(int userLimit, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // Same range as at creation, 0 to 100 inclusive.
            ELVONOBridgeManager.CreateUpdateRoomUserLimitRequest(userLimit, roomId, out request, out action);
        }

        /// <summary>
        /// Create IFIZZActionRequest instance to change room password action
        /// </summary>
        /// <param name="password">[string]New password to update</param>
        /// <param name="roomSettings">[ELVONORoomPrivacySetting]ELVONORoomPrivacySetting according to ELVONORoomPrivacySetting</param>
        /// <param name="roomId">[string]Room Id to update password</param>
        /// <param name="request">[IFIZZActionRequest]Out parameter IFIZZActionRequest instance that contains update room settings action request info</param>
        /// <param name="action">[IFIZZRoomSettingsAction]Out parameter IFIZZRoomSettingsAction instance that contains update room settings action request info</param>
        public static void CreateUpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSettings, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            // The password and the privacy setting travel together, so the password can be set
            // along with the privacy mode it applies to.
            ELVONOBridgeManager.CreateUpdateRoomPasswordRequest(password, roomSettings, roomId, out request, out action);
        }

        /// <summary>
        /// Process IFIZZActionRequest instance to send update room settings action
        /// </summary>
        /// <param name="request">[IFIZZActionRequest]IFIZZActionRequest instance that contains update room settings action request info</param>
        /// <param name="ack">[IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError]
        /// ack- IFIZZActionRequest instance that contains update room settings action request info
        /// ack- IFIZZRoomSettingsAction instance that contains update room settings action info
        /// ack- ELVONOError instance that contains error information. null if send action is successful</param>
        public static void ProcessUpdateRoomSettingsRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            // Single processor for all five room-settings requests built above.
            ELVONOBridgeManager.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        /// <summary>
        /// Create IFIZZJoinRoomRequest instance to join room with a room id
        /// </summary>
        /// <param name="roomId">[string]Room Id to join</param>
        /// <param name="request">[IFIZZJoinRoomRequest]Out parameter IFIZZJoinRoomRequest instance that contains room join request info</param>
        public static void CreateJoinRoomRequest(string roomId, out IFIZZJoinRoomRequest request)
        {
            // For rooms that need no password. Use the overload below otherwise.
            ELVONOBridgeManager.CreateJoinRoomRequest(roomId, out request);
        }

        /// <summary>
        /// Create IFIZZJoinRoomRequest instance to join room with a room id with a password
        /// </summary>
        /// <param name="roomId">[string]Room Id to join</param>
        /// <param name="password">[string]Password to join the room</param>
        /// <param name="request">[IFIZZJoinRoomRequest]Out parameter IFIZZJoinRoomRequest instance that contains room join with password request info</param>
        public static void CreateJoinRoomRequest(string roomId, string password, out IFIZZJoinRoomRequest request)
        {
            // For password-protected rooms. The password is matched by the server, not checked
            // here.
            ELVONOBridgeManager.CreateJoinRoomRequest(roomId, password, out request);
        }

        /// <summary>
        /// Process IFIZZJoinRoomRequest instance to join room
        /// </summary>
        /// <param name="request">[IFIZZJoinRoomRequest]IFIZZJoinRoomRequest instance that contains room join info</param>
        /// <param name="ack">[IFIZZJoinRoomRequest, ELVONOError]
        /// ack- IFIZZJoinRoomRequest instance that contains join room request info
        /// ack- ELVONOError instance that contains error information. null if join room is successful</param>
        public static void ProcessJoinRoomRequest(IFIZZJoinRoomRequest request, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // The join request in ack carries the result. The error is null on success.
            ELVONOBridgeManager.ProcessJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// Get a list of predefined avatar infos that are sent by the server
        /// </summary>
        /// <returns>[List < ELVONOAvatarInfo >]A list of predefined avatar infos that are sent by the server</returns>
        public static List<ELVONOAvatarInfo> GetAvatarList()
        {
            // Forwards to GetAvatarsList. The public name differs from the bridge method it calls.
            return ELVONOBridgeManager.GetAvatarsList();
        }

        /// <summary>
        /// Create IFIZZUpdateProfileRequest instance to update nickname action
        /// </summary>
        /// <param name="nick">[string]New nickname to update action</param>
        /// <param name="request">[IFIZZUpdateProfileRequest]Out parameter IFIZZUpdateProfileRequest instance that contains update profile request info</param>
        public static void CreateUpdateProfileNickRequest(string nick, out IFIZZUpdateProfileRequest request)
        {
            // Nick, mood and avatar updates each build a separate request. Each one goes through
            // ProcessUpdateProfileRequest.
            ELVONOBridgeManager.CreateUpdateProfileNickRequest(nick, out request);
        }

        /// <summary>
        /// Create IFIZZUpdateProfileRequest instance to update mood action
        /// </summary>
        /// <param name="mood">[string]New Mood to update action</param>
        /// <param name="request">[IFIZZUpdateProfileRequest]Out parameter IFIZZUpdateProfileRequest instance that contains update profile request info</param>
        public static void CreateUpdateProfileMoodRequest(string mood, out IFIZZUpdateProfileRequest request)
        {
            // GetUserMood reflects the new mood only after the ack.
            ELVONOBridgeManager.CreateUpdateProfileMoodRequest(mood, out request);
        }

        /// <summary>
        /// Create IFIZZUpdateProfileRequest instance to update avatar action
        /// </summary>
        /// <param name="avatar">[ELVONOAvatarInfo]ELVONOAvatarInfo that contains avatar info to update action</param>
        /// <param name="request">[IFIZZUpdateProfileRequest]Out parameter IFIZZUpdateProfileRequest instance that contains update profile request info</param>
        public static void CreateUpdateProfileAvatarRequest(ELVONOAvatarInfo avatar, out IFIZZUpdateProfileRequest request)
        {
            // The avatar should come from GetAvatarList.
            ELVONOBridgeManager.CreateUpdateProfileAvatarRequest(avatar, out request);
        }

        /// <summary>
        /// Process IFIZZUpdateProfileRequest instance to update profile action
        /// </summary>
        /// <param name="request">[IFIZZUpdateProfileRequest]IFIZZUpdateProfileRequest instance that contains update profile request info</param>
        /// <param name="ack">[IFIZZUpdateProfileRequest, ELVONOError]
        /// ack- IFIZZUpdateProfileRequest instance that contains update profile request info
        /// ack- ELVONOError instance that contains error information. null if update action is successful</param>
        public static void ProcessUpdateProfileRequest(IFIZZUpdateProfileRequest request, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            // Processor shared by the nick, mood and avatar requests.
            ELVONOBridgeManager.ProcessUpdateProfileRequest(request, ack);
        }
        /// <summary>
        /// Create IFIZZDeleteRoomRequest instance to delete room
        /// </summary>
        /// <param name="roomId">[string]Room Id to delete room</param>
        /// <param name="request">[IFIZZDeleteRoomRequest]Out parameter IFIZZDeleteRoomRequest instance that contains delete room request info</param>
        public static void CreateDeleteRoomRequest(string roomId, out IFIZZDeleteRoomRequest request)
        {
            // Builds the request only. Send it with ProcessDeleteRoomRequest.
            ELVONOBridgeManager.CreateDeleteRoomRequest(roomId, out request);
        }

        /// <summary>
        /// Process IFIZZDeleteRoomRequest instance to delete room
        /// </summary>
        /// <param name="request">[IFIZZDeleteRoomRequest]IFIZZDeleteRoomRequest instance that contains delete room action request info</param>
        /// <param name="ack">[IFIZZDeleteRoomRequest, ELVONOError]
        /// ack- IFIZZDeleteRoomRequest instance that contains delete room action request info
        /// ack- ELVONOError instance that contains error information. null if delete action is successful</param>
        public static void ProcessDeleteRoomRequest(IFIZZDeleteRoomRequest request, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            // The error is null on success. The room should then be gone from GetRooms.
            ELVONOBridgeManager.ProcessDeleteRoomRequest(request, ack);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for sending a friend request
        /// </summary>
        /// <param name="userId">[string]User id to send a friend request</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains send friend request info</param>
        public static void CreateSendFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // All relationship changes (friend, favourite, follow, block) build
            // IFIZZChangeRelationshipRequest and are sent through
            // ProcessChangeRelationshipRequest.
            ELVONOBridgeManager.CreateSendFriendRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for accepting a friend request
        /// </summary>
        /// <param name="userId">[string]User id to accept a friend request</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains accept friend request info</param>
        public static void CreateAcceptFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Accepts a friend request that userId sent to the current user.
            ELVONOBridgeManager.CreateAcceptFriendRequest(userId, out request);
        }

        /// <summary>
        ///   Creates IFIZZChangeRelationshipRequest instance for rejecting a friend request
        /// </summary>
        /// <param name="userId">[string]User id to reject a friend request</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains reject friend request info</param>
        public static void CreateRejectFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Rejects a friend request that userId sent to the current user.
            ELVONOBridgeManager.CreateRejectFriendRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for cancelling a friend request
        /// </summary>
        /// <param name="userId">[string]User id to cancel a friend request</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains cancel friend request info</param>
        public static void CreateCancelFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Withdraws a friend request that the current user sent to userId.
            ELVONOBridgeManager.CreateCancelFriendRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for removing a friend from the current user's friend list
        /// </summary>
        /// <param name="userId">[string]User id to unfriend a user</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains unfriend request info</param>
        public static void CreateUnFriendUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Removes an existing friend. Pending requests use the cancel and reject variants
            // instead.
            ELVONOBridgeManager.CreateUnFriendUserRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for adding a user as favourite friend
        /// </summary>
        /// <param name="userId">[string]User id to favourite a user</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains favourite friend request info</param>
        public static void CreateAddFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Marks an existing friend as a favourite.
            ELVONOBridgeManager.CreateAddFavouriteFriendRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for removing a user from favourite friend list
        /// </summary>
        /// <param name="userId">[string]User id to unfavourite a favourite friend</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains unfavourite friend request info</param>
        public static void CreateRemoveFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Removes the favourite mark only. The friendship stays.
            ELVONOBridgeManager.CreateRemoveFavouriteFriendRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for adding a user to the follow list
        /// </summary>
        /// <param name="userId">[string]User id to follow a user</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains follow request info</param>
        public static void CreateFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Adds userId to the current user's follow list.
            ELVONOBridgeManager.CreateFollowUserRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for removing a user from the follow list
        /// </summary>
        /// <param name="userId">[string]User id to unfollow a user</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains unfollow request info</param>
        public static void CreateUnFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Reverses CreateFollowUserRequest.
            ELVONOBridgeManager.CreateUnFollowUserRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for blocking a user
        /// </summary>
        /// <param name="userId">[string]User id to block a user</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains block user request info</param>
        public static void CreateBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Blocks userId. Reverse it with CreateUnBlockUserRequest.
            ELVONOBridgeManager.CreateBlockUserRequest(userId, out request);
        }

        /// <summary>
        /// Creates IFIZZChangeRelationshipRequest instance for unblocking a user
        /// </summary>
        /// <param name="userId">[string]User id to unblock a user</param>
        /// <param name="request">[IFIZZChangeRelationshipRequest]Out parameter IFIZZChangeRelationshipRequest instance that contains unblock user request info</param>
        public static void CreateUnBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            // Removes userId from the block list.
            ELVONOBridgeManager.CreateUnBlockUserRequest(userId, out request);
        }

        /// <summary>
        /// Process IFIZZChangeRelationshipRequest instance to update relationship
        /// </summary>
        /// <param name="request">[IFIZZChangeRelationshipRequest]IFIZZChangeRelationshipRequest instance that contains the request info</param>
        /// <param name="ack">[IFIZZChangeRelationshipRequest, ELVONOError]
        /// ack- IFIZZChangeRelationshipRequest instance that contains request info
        /// ack- ELVONOError instance that contains error information. null if relationship update action is successful</param>
        public static void ProcessChangeRelationshipRequest(IFIZZChangeRelationshipRequest request, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            // Single processor for every relationship request built above.
            ELVONOBridgeManager.ProcessChangeRelationshipRequest(request, ack);
        }

        /// <summary>
        /// Get ELVONORelationshipList instance for the given type
        /// </summary>
        /// <param name="type">[ELVONORelationshipListType]ELVONORelationshipListType according to ELVONORelationshipListType</param>
        /// <returns>[ELVONORelationshipList]ELVONORelationshipList instance for the given type</returns>
        public static ELVONORelationshipList GetRelationshipList(ELVONORelationshipListType type)
        {
            // Returns the list for one relationship type. Use IsUserInRelationshipList for a
            // single membership check.
            return ELVONOBridgeManager.GetRelationshipList(type);
        }

        /// <summary>
        /// Check if the user is in the list with given type
        /// </summary>
        /// <param name="userId">[string]User Id to check</param>
        /// <param name="type">[ELVONORelationshipListType]ELVONORelationshipListType according to ELVONORelationshipListType</param>
        /// <returns>[bool]True if user is in the list with given type. False otherwise</returns>
        public static bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type)
        {
            // Answers for one user and one list type without the caller fetching the whole list.
            return ELVONOBridgeManager.IsUserInRelationshipList(userId, type);
        }

        /// <summary>
        /// Get the current user's profile
        /// </summary>
        /// <returns>[ELVONOUserProfile]ELVONOUserProfile instance that contains the current user's profile</returns>
        public static ELVONOUserProfile GetMyProfile()
        {
            // Profile of the signed-in user. GetUserId, GetUserNick and GetUserMood expose parts
            // of it.
            return ELVONOBridgeManager.GetMyProfile();
        }

        /// <summary>
        /// Get a user profile for a given profile id(user id)
        /// </summary>
        /// <param name="profileId">[string]User Id to get user profile</param>
        /// <returns>[ELVONOUserProfile]ELVONOUserProfile instance that contains user profile for the given profile id(user id)</returns>
        public static ELVONOUserProfile GetProfile(string profileId)
        {
            // Forwards to GetProfileById. Unlike GetMyProfile, this looks up any profile by user
            // id.
            return ELVONOBridgeManager.GetProfileById(profileId);
        }

        /// <summary>
        /// Fetch room history for the give room id
        /// OnRoomHistoryUpdate callback will be sent after history fetch
        /// </summary>
        /// <param name="roomId">[string]Room Id to fetch history</param>
        /// <returns>[bool]True if room history fetch is successful</returns>
        public static bool FetchRoomHistory(string roomId)
        {
            // The true result only means the fetch was handled. The history itself arrives later
            // through OnRoomHistoryUpdate.
            return ELVONOBridgeManager.FetchRoomHistory(roomId);
        }

        /// <summary>
        /// Create IFIZZFetchUserProfilesRequest instance to fetch user profile for given user ids
        /// </summary>
        /// <param name="userIds">A list od user ids to fetch [List < string >]user profiles</param>
        /// <param name="request">[IFIZZFetchUserProfilesRequest]Out parameter IFIZZFetchUserProfilesRequest instance that contains the request info</param>
        public static void CreateFetchUserProfilesRequest(List<string> userIds, out IFIZZFetchUserProfilesRequest request)
        {
            // userIds lists the profiles to fetch in one request.
            ELVONOBridgeManager.CreateFetchUserProfilesRequest(userIds, out request);
        }

        /// <summary>
        /// Process IFIZZFetchUserProfilesRequest instance to fetch user profile for given user ids
        /// </summary>
        /// <param name="request">[IFIZZFetchUserProfilesRequest]IFIZZFetchUserProfilesRequest instance contains the request info</param>
        /// <param name="ack">[IFIZZFetchUserProfilesRequest, ELVONOError]
        /// ack- IFIZZFetchUserProfilesRequest instance that contains the user profile fetch request info
        /// ack- ELVONOError instance that contains error information. null if the request is successful</param>
        public static void ProcessFetchUserProfilesRequest(IFIZZFetchUserProfilesRequest request, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack)
        {
            // The fetched profiles are read from the request in ack, which the bridge updates.
            ELVONOBridgeManager.ProcessFetchUserProfilesRequest(request, ack);
        }

        /// <summary>
        /// Show register view with the given call back url
        /// </summary>
        /// <param name="callbackUrl">[string]Callback url to open after registration</param>
        public static void ShowRegisterView(string callbackUrl)
        {
            // callbackUrl is opened after registration finishes.
            ELVONOBridgeManager.ShowRegisterView(callbackUrl);
        }

        /// <summary>
        /// Show Login view with the given callback url
        /// </summary>
        /// <param name="callbackUrl">[string]Callback url to open after login</param>
        public static void ShowLoginView(string callbackUrl)
        {
            // callbackUrl is opened after login finishes.
            ELVONOBridgeManager.ShowLoginView(callbackUrl);
        }

        /// <summary>
        /// Fetch elvono status from server
        /// </summary>
        /// <param name="ack">[ELVONOStatus, ELVONOError]
        /// ack- ELVONOStatus instance that represents elvono status
        /// ack- ELVONOError instance that contains error information. null if the request is successful</param>
        public static void FetchElvonoStatus(Action<ELVONOStatus, ELVONOError> ack)
        {
            // Queries the server directly. The error is null on success.
            ELVONOBridgeManager.FetchElvonoStatus(ack);
        }

        /// <summary>
        /// Get a list of sticker packs
        /// </summary>
        /// <returns>[List < IFIZZStickerPackItem >]A list of sticker packs</returns>
        public static List<IFIZZStickerPackItem> GetStickerPacks()
        {
            // Pack ids from these items are what FetchStickers expects.
            return ELVONOBridgeManager.GetStickerPacks();
        }

        /// <summary>
        /// Fetch stickers for the given pack id
        /// </summary>
        /// <param name="packId">[string]Pack Id to fetch stickers</param>
        /// <param name="ack">[List < IFIZZSticker >, ELVONOError]
        /// ack- A list of [List < IFIZZSticker >]ELVONOSticker that matches the given pack id
        /// ack- ELVONOError instance that contains error information. null if the request is successful</param>
        public static void FetchStickers(string packId, Action<List<IFIZZSticker>, ELVONOError> ack)
        {
            // Asynchronous. The list in ack holds the stickers of packId.
            ELVONOBridgeManager.FetchStickers(packId, ack);
        }

        /// <summary>
        /// Get a sticker for the given sticker id
        /// </summary>
        /// <param name="stickerId">[string]Sticker Id to fetch sticker</param>
        /// <returns>[IFIZZSticker]ELVONOSticker instance that matches the given sticker id. Returns null if the sticker id does not exist</returns>
        public static IFIZZSticker GetSticker(string stickerId)
        {
            // Returns null if stickerId does not exist.
            return ELVONOBridgeManager.GetSticker(stickerId);
        }

        /// <summary>
        /// Clear local database. Requires manual initialization by calling Initialize method
        /// </summary>
        public static void ClearDB()
        {
            // After clearing, the SDK must be initialized again with Initialize before further
            // use.
            ELVONOBridgeManager.ClearDB();
        }

        /// <summary>
        /// Unlocks the main ELVONO thread and closes all ELVONO connections if any exists.
        /// Initialize method should be called after calling Shutdown method. 
        /// </summary>
        /// <returns>[bool]True if Shutdown is successful. False if it wasn't able to close any existing connection. </returns>
        public static bool Shutdown()
        {
            // Initialize must be called again afterwards. A false result means an existing
            // connection could not be closed.
            return ELVONOBridgeManager.Shutdown();
        }
    }
}
