/*
 * Bridges room events from native iOS code into managed code through reverse P/Invoke.
 * RegisterCallbacks gives each native _Register function the static handler for one event kind;
 * after that the native layer calls those handlers directly with a string argument. Most handlers
 * parse that string as JSON, build a typed action with that action type's Create factory, and pass
 * it to one ELVONOEventManager method. The history update forwards its room id unchanged, and the
 * translation handler builds a list from a JSON array rather than a single object.
 */
using System;
using System.Collections.Generic;
using AOT;
using ELVONO.Actions;
using ELVONO.Actions.Impl;
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Utils;

namespace ELVONO.Events.iOS
{
    /// <summary>
    /// Receives room events from the native iOS chat layer and forwards each one to
    /// ELVONOEventManager. Every event except the history update arrives as JSON text and is
    /// converted to an action object first.
    /// </summary>
    public class FIZZiOSRoomActionListener
    {
        /// <summary>
        /// Native code calls back through these delegate types with one string and expects no
        /// return value. For this type the string is a room id; for every other type it is JSON
        /// text that the matching handler parses.
        /// </summary>
        private delegate void RoomHistoryUpdateDelegate(String roomId);
        /// <summary>
        /// The signatures are identical, but each event kind has its own delegate type. Each
        /// registration function and each MonoPInvokeCallback attribute below names the type for
        /// exactly one event, so keep all three in step when adding an event.
        /// </summary>
        private delegate void CustomActionDelegate(String action);
        private delegate void StickerActionDelegate(String action);
        private delegate void ChatMessageActionDelegate(String action);
        private delegate void KickUserActionDelegate(String action);
        private delegate void AppKickedUserActionDelegate(String action);
        private delegate void JoinRoomActionDelegate(String action);
        private delegate void JoinRoomRequestActionDelegate(String action);
        private delegate void LeaveRoomActionDelegate(String action);
        private delegate void AppRemovedUserActionDelegate(String action);
        private delegate void UpdateRoomNameActionDelegate(String action);
        private delegate void UpdateRoomPasswordActionDelegate(String action);
        private delegate void UpdateRoomSettingsActionDelegate(String action);
        private delegate void UpdateRoomLimitActionDelegate(String action);
        private delegate void UpdateRoomAvatarActionDelegate(String action);
        private delegate void UpdateProfileActionDelegate(String action);
        private delegate void RoomInviteActionDelegate(String action);
        private delegate void CancelRoomInviteActionDelegate(String action);
        private delegate void TranslateChatMessageActionsDelegate(String action);
        private delegate void AdminRejectedRequestActionDelegate(String action);
        private delegate void UserCanceledRequestActionDelegate(String action);
        private delegate void UserRejectedInviteActionDelegate(String action);

        /// <summary>
        /// The "__Internal" library name makes these calls resolve against native code linked into
        /// the app binary itself, which is how statically linked iOS native code is reached. Each
        /// function takes one managed callback for one event kind.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterRoomHistoryUpdateCallback(RoomHistoryUpdateDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterCustomActionCallback(CustomActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterStickerActionCallback(StickerActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterChatMessageActionCallback(ChatMessageActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterKickUserActionCallback(KickUserActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterAppKickedUserActionCallback(AppKickedUserActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterJoinRoomActionCallback(JoinRoomActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterJoinRoomRequestActionCallback(JoinRoomRequestActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterLeaveRoomActionCallback(LeaveRoomActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterAppRemovedUserActionCallback(AppRemovedUserActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUpdateRoomNameActionCallback(UpdateRoomNameActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUpdateRoomPasswordActionCallback(UpdateRoomPasswordActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUpdateRoomSettingsActionCallback(UpdateRoomSettingsActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUpdateRoomLimitActionCallback(UpdateRoomLimitActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUpdateRoomAvatarActionCallback(UpdateRoomAvatarActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUpdateProfileActionCallback(UpdateProfileActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterRoomInviteActionCallback(RoomInviteActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterCancelRoomInviteActionCallback(CancelRoomInviteActionDelegate callback);
        /// <summary>
        /// Unlike the other callbacks, the one registered here receives a JSON array of messages
        /// rather than a single object.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterTranslateChatMessageActionsCallback(TranslateChatMessageActionsDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterAdminRejectedRequestActionCallback(AdminRejectedRequestActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUserCanceledRequestActionCallback(UserCanceledRequestActionDelegate callback);
        [System.Runtime.InteropServices.DllImport("__Internal")]
        private static extern void _RegisterUserRejectedInviteActionCallback(UserRejectedInviteActionDelegate callback);
    
        private static RoomHistoryUpdateDelegate _roomHistoryUpdateDelegate;
        private static CustomActionDelegate _customActionDelegate;
        private static StickerActionDelegate _stickerActionDelegate;
        private static ChatMessageActionDelegate _chatMessageActionDelegate;
        private static KickUserActionDelegate _kickUserActionDelegate;
        private static AppKickedUserActionDelegate _appKickedUserActionDelegate;
        private static JoinRoomActionDelegate _joinRoomActionDelegate;
        private static JoinRoomRequestActionDelegate _joinRoomRequestActionDelegate;
        private static LeaveRoomActionDelegate _leaveRoomActionDelegate;
        private static AppRemovedUserActionDelegate _appRemovedUserActionDelegate;
        private static UpdateRoomNameActionDelegate _updateRoomNameActionDelegate;
        private static UpdateRoomPasswordActionDelegate _updateRoomPasswordActionDelegate;
        private static UpdateRoomSettingsActionDelegate _updateRoomSettingsActionDelegate;
        private static UpdateRoomLimitActionDelegate _updateRoomLimitActionDelegate;
        private static UpdateRoomAvatarActionDelegate _updateRoomAvatarActionDelegate;
        private static UpdateProfileActionDelegate _updateProfileActionDelegate;
        private static RoomInviteActionDelegate _roomInviteActionDelegate;
        private static CancelRoomInviteActionDelegate _cancelRoomInviteActionDelegate;
        private static TranslateChatMessageActionsDelegate _translateChatMessageActionsDelegate;
        private static AdminRejectedRequestActionDelegate _adminRejectedRequestActionDelegate;
        private static UserCanceledRequestActionDelegate _userCanceledRequestActionDelegate;
        private static UserRejectedInviteActionDelegate _userRejectedInviteActionDelegate;

        /// <summary>
        /// Must run before any room event can reach managed code, since until then the native layer
        /// holds none of the static handlers below. Each call registers one handler for one event
        /// kind.
        /// </summary>
        public void RegisterCallbacks()
        {
            // Each method group is converted to a new delegate of the parameter's type. The
            // targets are static because AOT runtimes on iOS can call back from native code only
            // into static methods.
            _RegisterRoomHistoryUpdateCallback(RoomHistoryUpdate);
            _RegisterCustomActionCallback(CustomAction);
            _RegisterStickerActionCallback(StickerAction);
            _RegisterChatMessageActionCallback(ChatMessageAction);
            _RegisterKickUserActionCallback(KickUserAction);
            _RegisterAppKickedUserActionCallback(AppKickedUserAction);
            _RegisterJoinRoomActionCallback(JoinRoomAction);
            _RegisterJoinRoomRequestActionCallback(JoinRoomRequestAction);
            _RegisterLeaveRoomActionCallback(LeaveRoomAction);
            _RegisterAppRemovedUserActionCallback(AppRemovedUserAction);
            _RegisterUpdateRoomNameActionCallback(UpdateRoomNameAction);
            _RegisterUpdateRoomPasswordActionCallback(UpdateRoomPasswordAction);
            _RegisterUpdateRoomSettingsActionCallback(UpdateRoomSettingsAction);
            _RegisterUpdateRoomLimitActionCallback(UpdateRoomLimitAction);
            _RegisterUpdateRoomAvatarActionCallback(UpdateRoomAvatarAction);
            _RegisterUpdateProfileActionCallback(UpdateProfileAction);
            _RegisterRoomInviteActionCallback(RoomInviteAction);
            _RegisterCancelRoomInviteActionCallback(CancelRoomInviteAction);
            _RegisterTranslateChatMessageActionsCallback(TranslateChatMessageActions);
            _RegisterAdminRejectedRequestActionCallback(AdminRejectedRequestAction);
            _RegisterUserCanceledRequestActionCallback(UserCanceledRequestAction);
            _RegisterUserRejectedInviteActionCallback(UserRejectedInviteAction);
        }

        /// <summary>
        /// The attribute names the delegate type this method is registered under, which lets the
        /// AOT compiler emit a native-callable entry point. It has to match the delegate type used
        /// for this handler in RegisterCallbacks.
        /// </summary>
        [MonoPInvokeCallback(typeof(RoomHistoryUpdateDelegate))]
        protected static void RoomHistoryUpdate(String roomId)
        {
            // The room id is forwarded as received, with no JSON step and no null or empty check.
            ELVONOEventManager.OnRoomHistoryUpdate(roomId);
        }
	
        [MonoPInvokeCallback(typeof(CustomActionDelegate))]
        protected static void CustomAction(String action)
        {
            // Every JSON handler follows the same three steps: parse the text into a JSONClass,
            // build the typed action with that type's Create factory, then dispatch it. No null
            // check or catch is made here, so handling of malformed text rests with MakeJSONClass
            // and Create.
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZCustomAction customAction = ELVONOCustomActionImpl.Create(doc);
            // Nothing here changes threads, so dispatch runs on whatever thread the native layer
            // used to invoke the callback.
            ELVONOEventManager.OnCustomAction(customAction);
        }
	
        [MonoPInvokeCallback(typeof(StickerActionDelegate))]
        protected static void StickerAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // Stickers get their own factory and action interface, distinct from the ordinary chat
            // messages handled next.
            IFIZZStickerAction stickerAction = ELVONOStickerActionImpl.Create(doc);
            ELVONOEventManager.OnStickerAction(stickerAction);
        }
	
        [MonoPInvokeCallback(typeof(ChatMessageActionDelegate))]
        protected static void ChatMessageAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // TranslateChatMessageActions reuses this factory for each array element, so a change
            // to the chat message JSON shape affects both paths.
            IFIZZChatMessageAction chatMessageAction = ELVONOChatMessageActionImpl.Create(doc);
            ELVONOEventManager.OnChatMessageAction(chatMessageAction);
        }
	
        [MonoPInvokeCallback(typeof(KickUserActionDelegate))]
        protected static void KickUserAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZKickUserAction kickUserAction = ELVONOKickUserActionImpl.Create(doc);
            ELVONOEventManager.OnKickUserAction(kickUserAction);
        }
	
        [MonoPInvokeCallback(typeof(AppKickedUserActionDelegate))]
        protected static void AppKickedUserAction(String action)
        {
            // The app-initiated kick has its own factory and dispatch method. Listeners tell it
            // apart from a kick delivered through KickUserAction by which event fires.
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZAppKickedUserAction appKickedUserAction = ELVONOAppKickedUserActionImpl.Create(doc);
            ELVONOEventManager.OnAppKickedUserAction(appKickedUserAction);
        }
	
        [MonoPInvokeCallback(typeof(JoinRoomActionDelegate))]
        protected static void JoinRoomAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZJoinRoomAction joinRoomAction = ELVONOJoinRoomActionImpl.Create(doc);
            ELVONOEventManager.OnJoinRoomAction(joinRoomAction);
        }
	
        [MonoPInvokeCallback(typeof(JoinRoomRequestActionDelegate))]
        protected static void JoinRoomRequestAction(String action)
        {
            // Names differ across the layers here: the native callback is JoinRoomRequest, the
            // factory and interface use JoinRequest, and the dispatch method is
            // OnJoinRoomRequestAction. They still describe one event kind.
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZJoinRequestAction joinRequestAction = ELVONOJoinRequestActionImpl.Create(doc);
            ELVONOEventManager.OnJoinRoomRequestAction(joinRequestAction);
        }
	
        [MonoPInvokeCallback(typeof(LeaveRoomActionDelegate))]
        protected static void LeaveRoomAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZLeaveRoomAction leaveRoomAction = ELVONOLeaveRoomActionImpl.Create(doc);
            ELVONOEventManager.OnLeaveRoomAction(leaveRoomAction);
        }
	
        [MonoPInvokeCallback(typeof(AppRemovedUserActionDelegate))]
        protected static void AppRemovedUserAction(String action)
        {
            // As with the kick pair, removal by the app is reported separately from the leave
            // handled just above, with its own action type.
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZAppRemovedUserAction appRemovedUserAction = ELVONOAppRemovedUserActionImpl.Create(doc);
            ELVONOEventManager.OnAppRemovedUserAction(appRemovedUserAction);
        }
	
        /// <summary>
        /// The five room-change callbacks (name, password, settings, limit, avatar) all build the
        /// same ELVONORoomSettingsActionImpl type. Which change happened is known only from the
        /// dispatcher method each one calls, so that pairing must not be mixed up.
        /// </summary>
        [MonoPInvokeCallback(typeof(UpdateRoomNameActionDelegate))]
        protected static void UpdateRoomNameAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZRoomSettingsAction roomNameSettingsAction = ELVONORoomSettingsActionImpl.Create(doc);
            ELVONOEventManager.OnUpdateRoomNameAction(roomNameSettingsAction);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomPasswordActionDelegate))]
        protected static void UpdateRoomPasswordAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZRoomSettingsAction roomPasswordSettingsAction = ELVONORoomSettingsActionImpl.Create(doc);
            ELVONOEventManager.OnUpdateRoomPasswordAction(roomPasswordSettingsAction);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomSettingsActionDelegate))]
        protected static void UpdateRoomSettingsAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZRoomSettingsAction roomSettingsAction = ELVONORoomSettingsActionImpl.Create(doc);
            ELVONOEventManager.OnUpdateRoomSettingsAction(roomSettingsAction);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomLimitActionDelegate))]
        protected static void UpdateRoomLimitAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZRoomSettingsAction roomLimitSettingsAction = ELVONORoomSettingsActionImpl.Create(doc);
            ELVONOEventManager.OnUpdateRoomLimitAction(roomLimitSettingsAction);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomAvatarActionDelegate))]
        protected static void UpdateRoomAvatarAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZRoomSettingsAction roomAvatarSettingsAction = ELVONORoomSettingsActionImpl.Create(doc);
            ELVONOEventManager.OnUpdateRoomAvatarAction(roomAvatarSettingsAction);
        }

        [MonoPInvokeCallback(typeof(UpdateProfileActionDelegate))]
        protected static void UpdateProfileAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // Profile updates arrive through this room listener but are built by their own factory
            // into IFIZZUpdateProfileAction.
            IFIZZUpdateProfileAction updateProfileAction = ELVONOUpdateProfileActionImpl.Create(doc);
            ELVONOEventManager.OnUpdateProfileAction(updateProfileAction);
        }

        [MonoPInvokeCallback(typeof(RoomInviteActionDelegate))]
        protected static void RoomInviteAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // An invite and its cancellation each have their own action type and dispatch method.
            // A cancellation arrives through CancelRoomInviteAction below, not as an invite
            // carrying a flag.
            IFIZZRoomInviteAction roomInviteAction = ELVONORoomInviteActionImpl.Create(doc);
            ELVONOEventManager.OnRoomInviteAction(roomInviteAction);
        }

        [MonoPInvokeCallback(typeof(CancelRoomInviteActionDelegate))]
        protected static void CancelRoomInviteAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            IFIZZCancelRoomInviteAction cancelRoomInviteAction = ELVONOCancelRoomInviteActionImpl.Create(doc);
            ELVONOEventManager.OnCancelRoomInviteAction(cancelRoomInviteAction);
        }

        [MonoPInvokeCallback(typeof(TranslateChatMessageActionsDelegate))]
        protected static void TranslateChatMessageActions(String actions)
        {
            // The list is created before parsing, so listeners always receive a list and never
            // null.
            List<IFIZZChatMessageAction> translatedActions = new List<IFIZZChatMessageAction>();
            JSONArray actionsArray = FIZZJSONParser.MakeJSONArray(actions);
            // A null result from MakeJSONArray or an array with zero entries skips the loop, and
            // the empty list is still dispatched. For example, "[]" leads to one
            // OnTranslateChatMessageActions call with a list of length zero.
            if (actionsArray != null && actionsArray.Count != 0)
            {
                foreach (JSONClass messageAction in actionsArray)
                {
                    // Each element goes through the same factory used for single chat messages, so
                    // translated messages reach listeners as the same interface type as live ones.
                    IFIZZChatMessageAction action = ELVONOChatMessageActionImpl.Create(messageAction);
                    translatedActions.Add(action);
                }
            }
            // Listeners get one call with the whole batch rather than one call per message. For
            // example, an array of three message objects produces a single call whose list holds
            // three actions, in the array's enumeration order, because Add appends.
            ELVONOEventManager.OnTranslateChatMessageActions(translatedActions);
        }
        
        [MonoPInvokeCallback(typeof(AdminRejectedRequestActionDelegate))]
        protected static void AdminRejectedRequestAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // Admin rejection, user cancellation and user rejection of an invite are three
            // separate outcomes. Each has its own factory and its own dispatch method in this
            // handler and the two below.
            IFIZZAdminRejectedRequestAction adminRejectedRequestAction = ELVONOAdminRejectedRequestActionImpl.Create(doc);
            ELVONOEventManager.OnAdminRejectedRequestAction(adminRejectedRequestAction);
        }
        
        [MonoPInvokeCallback(typeof(UserCanceledRequestActionDelegate))]
        protected static void UserCanceledRequestAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // A user cancelling a request is reported through its own factory and dispatch method,
            // separately from the admin rejection above.
            IFIZZUserCanceledRequestAction userCanceledRequestAction = ELVONOUserCanceledRequestActionImpl.Create(doc);
            ELVONOEventManager.OnUserCanceledRequestAction(userCanceledRequestAction);
        }
        
        [MonoPInvokeCallback(typeof(UserRejectedInviteActionDelegate))]
        protected static void UserRejectedInviteAction(String action)
        {
            JSONClass doc = FIZZJSONParser.MakeJSONClass(action);
            // Last of the registered handlers. Adding an event kind needs a handler like this one,
            // plus a delegate type, a _Register import and a line in RegisterCallbacks.
            IFIZZUserRejectedInviteAction userRejectedInviteAction = ELVONOUserRejectedInviteActionImpl.Create(doc);
            ELVONOEventManager.OnUserRejectedInviteAction(userRejectedInviteAction);
        }
    }
}
