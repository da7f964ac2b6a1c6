/*
 * Converts room action callbacks from the Java listener into typed action models and hands each
 * one to the matching ELVONOEventManager method. Every handler keeps the raw string in a lambda
 * and leaves all parsing to ELVONOMainThreadExecutor, so the model is built and the event raised
 * together on the main thread. Most handlers take one JSON object. The translation handler takes
 * an array, and the history update passes a room id string through unparsed.
 */
namespace ELVONO.Events.Android
{
    using System.Collections.Generic;
    using ELVONO.Actions;
    using ELVONO.Actions.Impl;
    using ELVONO.Bridge.Android;
    using ELVONO.FIZZJSON;
    using ELVONO.Managers;
    using ELVONO.Utils;

    /// <summary>
    /// Has one handler per room action callback of the Java listener. Each handler parses its JSON
    /// on the main thread, builds the matching action model and forwards it to ELVONOEventManager.
    /// The handler names must match the Java interface.
    /// </summary>
    internal class ELVONOAndroidRoomActionListener : JavaInterfaceProxy
    {
        /// <summary>
        /// Passes the fully qualified name of the Java room action listener interface to the proxy
        /// base.
        /// </summary>
        internal ELVONOAndroidRoomActionListener() : base("com.elvono.sdk.platform.unity.listener.ELVONOUnityRoomActionListener")
        {
        }

        public void onChatMessageAction(string action)
        {
            // The lambda keeps the action string, so parsing happens only when the executor runs
            // the queued work, not at the moment the callback is made.
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // MakeJSONClass turns the raw string into the JSON object that each Create method
                // reads.
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // The parsed object becomes a chat message action model, the same type the
                // translation handler builds for each array entry.
                var mAction = ELVONOChatMessageActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnChatMessageAction(mAction);
            });
        }

        public void onKickUserAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // A kick by a user and a kick by the app use separate model types and separate
                // manager methods, so the two handlers must not be swapped.
                var mAction = ELVONOKickUserActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnKickUserAction(mAction);
            });
        }

        public void onAppKickedUserAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // This is the kick made by the app rather than by a user, so it reaches
                // OnAppKickedUserAction.
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOAppKickedUserActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnAppKickedUserAction(mAction);
            });
        }

        public void onJoinRoomAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOJoinRoomActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnJoinRoomAction(mAction);
            });
        }

        /// <summary>
        /// A join request builds ELVONOJoinRequestActionImpl, not the join room model used just
        /// above.
        /// </summary>
        public void onJoinRoomRequestAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOJoinRequestActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnJoinRoomRequestAction(mAction);
            });
        }

        public void onLeaveRoomAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // Leaving a room has its own model type, separate from the removal by the app
                // handled next.
                var mAction = ELVONOLeaveRoomActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnLeaveRoomAction(mAction);
            });
        }

        public void onAppRemovedUserAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // Removal by the app is parsed with ELVONOAppRemovedUserActionImpl, not with the
                // leave model above.
                var mAction = ELVONOAppRemovedUserActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnAppRemovedUserAction(mAction);
            });
        }

        public void onCustomAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // Custom actions are parsed by ELVONOCustomActionImpl and reach only
                // OnCustomAction.
                var mAction = ELVONOCustomActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnCustomAction(mAction);
            });
        }

        public void onStickerAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // Stickers are parsed into their own model instead of the chat message model, so
                // they reach OnStickerAction, not OnChatMessageAction.
                var mAction = ELVONOStickerActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnStickerAction(mAction);
            });
        }

        /// <summary>
        /// Name, password, settings, limit and avatar updates all build ELVONORoomSettingsActionImpl.
        /// Only the event raised differs, so each of these five must stay paired with the right
        /// ELVONOEventManager method.
        /// </summary>
        public void onUpdateRoomNameAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONORoomSettingsActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUpdateRoomNameAction(mAction);
            });
        }

        public void onUpdateRoomPasswordAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONORoomSettingsActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUpdateRoomPasswordAction(mAction);
            });
        }

        public void onUpdateRoomSettingsAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONORoomSettingsActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUpdateRoomSettingsAction(mAction);
            });
        }

        public void onUpdateRoomLimitAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONORoomSettingsActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUpdateRoomLimitAction(mAction);
            });
        }

        public void onUpdateRoomAvatarAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONORoomSettingsActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUpdateRoomAvatarAction(mAction);
            });
        }

        /// <summary>
        /// Profile updates inside a room arrive here as an action and go to ELVONOEventManager, not
        /// to the profile listener's ELVONOEvents.
        /// </summary>
        public void onUpdateProfileAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOUpdateProfileActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUpdateProfileAction(mAction);
            });
        }

        public void onRoomInviteAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // An invite and a cancelled invite use separate models; the cancel is not parsed
                // as an ELVONORoomInviteActionImpl.
                var mAction = ELVONORoomInviteActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnRoomInviteAction(mAction);
            });
        }

        public void onCancelRoomInviteAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOCancelRoomInviteActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnCancelRoomInviteAction(mAction);
            });
        }

        public void onTranslateChatMessageActions(string actions)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                // The list is typed as chat message actions because every entry is built with
                // ELVONOChatMessageActionImpl.
                var list = new List<IFIZZChatMessageAction>();
                // If the payload fails to parse or has no entries, the list stays empty and
                // OnTranslateChatMessageActions is still raised with that empty list.
                var actionsJsonArray = FIZZJSONParser.MakeJSONArray(actions);

                if (actionsJsonArray != null && actionsJsonArray.Count > 0)
                {
                    // The foreach casts each entry to JSONClass, so every array entry must be a
                    // JSON object.
                    foreach (JSONClass item in actionsJsonArray)
                    {
                        var action = ELVONOChatMessageActionImpl.Create(item);

                        list.Add(action);
                    }
                }

                // The whole list is delivered in one call, not as one event per message.
                ELVONOEventManager.OnTranslateChatMessageActions(list);
            });
        }

        public void onAdminRejectedRequestAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                // An admin rejecting a request, a user cancelling a request and a user rejecting
                // an invite each have their own model type and manager method, so these three
                // handlers are not interchangeable.
                var mAction = ELVONOAdminRejectedRequestActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnAdminRejectedRequestAction(mAction);
            });
        }

        public void onUserCanceledRequestAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOUserCanceledRequestActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUserCanceledRequestAction(mAction);
            });
        }

        public void onUserRejectedInviteAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                var actionJSONObj = FIZZJSONParser.MakeJSONClass(action);
                var mAction = ELVONOUserRejectedInviteActionImpl.Create(actionJSONObj);

                ELVONOEventManager.OnUserRejectedInviteAction(mAction);
            });
        }

        public void onRoomHistoryUpdate(string roomId)
        {
            // Only the room id string is forwarded, with no JSON parsing and no history payload.
            ELVONOMainThreadExecutor.Queue(() => ELVONOEventManager.OnRoomHistoryUpdate(roomId));
        }
    }
}
