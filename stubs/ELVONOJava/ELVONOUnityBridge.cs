// Stand-in for the ELVONO chat SDK's Java side (com.elvono.sdk.platform.unity.ELVONOUnityBridge), which the game's C# bridge calls through
// AndroidJavaObject: it signs in to the chat service of the stand-in server, asks it on the game's behalf, keeps the requests it builds
// by object id until they are sent, and calls the game's listener proxies with what the service pushes.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandIn;
using UnityEngine;

namespace ELVONOJava
{
    [JavaClass("com.elvono.sdk.platform.unity.ELVONOUnityBridge")]
    public class ELVONOUnityBridge
    {
        const string Service = "chat", Listeners = "com.elvono.sdk.platform.unity.listener.";
        // ELVONOInitializationState, ELVONOErrorCode, ELVONOLogLevel.Error.
        const int NotInitialized = 0, Initializing = 1, Initialized = 2, Failed = 3;
        const int ConnectionFailed = 2, NotInitializedError = 3, RequestFailed = 4;
        const int LogErrors = 1;
        // The listener interfaces and the callbacks each declares.
        static readonly Dictionary<string, string> Declared = new Dictionary<string, string>
        {
            ["ELVONOUnityConnectionListener"] = "onElvonoConnected onElvonoDisconnected onServiceActive onServiceSuspensionImminent onServiceSuspended",
            ["ELVONOUnityIAMListener"] = "onLoginSuccess onLoginCancel onRegisterSuccess onRegisterCancel",
            ["ELVONOUnityProfileListener"] = "onUpdateProfile onProfilesFetched onProfileNickUpdate onProfileMoodUpdate onProfileAvatarUpdate",
            ["ELVONOUnityRelationshipListener"] = "onRelationshipsAvailable onRelationshipsChanged",
            ["ELVONOUnitySearchListener"] = "onSearchUserResult onSearchRoomResult",
            ["ELVONOUnityRoomListener"] = "onRoomJoined onRoomCreated onMemberListAvailable onRoomActive onRoomInviteReceived onRoomDeleted onPendingJoinRoomRequestsUpdated onJoinRequestUpdated",
            ["ELVONOUnityRoomActionListener"] = "onChatMessageAction onKickUserAction onAppKickedUserAction onJoinRoomAction onJoinRoomRequestAction onLeaveRoomAction onAppRemovedUserAction " +
                "onCustomAction onStickerAction onUpdateRoomNameAction onUpdateRoomPasswordAction onUpdateRoomSettingsAction onUpdateRoomLimitAction onUpdateRoomAvatarAction " +
                "onUpdateProfileAction onRoomInviteAction onCancelRoomInviteAction onTranslateChatMessageActions onAdminRejectedRequestAction onUserCanceledRequestAction " +
                "onUserRejectedInviteAction onRoomHistoryUpdate",
        };
        static readonly Dictionary<string, string> InterfaceOf = Declared.SelectMany(d => d.Value.Split(' ').Select(m => (m, d.Key))).ToDictionary(p => p.m, p => Listeners + p.Key);
        static ELVONOUnityBridge instance;

        readonly object sync = new object();
        readonly List<AndroidJavaProxy> listeners = new List<AndroidJavaProxy>();
        readonly Dictionary<string, JObject> requests = new Dictionary<string, JObject>();
        ServerClient client;
        JObject me;
        int state, logLevel = LogErrors;
        long nextId;

        public static ELVONOUnityBridge getInstance() => instance ?? (instance = new ELVONOUnityBridge());

        public void addListener(AndroidJavaProxy listener) => listeners.Add(listener);
        public int getInitializationState() => state;
        public bool isConnected() => state == Initialized && client != null && client.IsConnected;
        public void setLogLevel(int level) => logLevel = level;

        // Signs in with the config's token; the ack comes first, then the connection's callbacks and each joined room as active.
        public void initialize(string configJson, AndroidJavaProxy ack)
        {
            var config = JObject.Parse(configJson);
            Detach();
            client = ServerClient.Instance;
            client.Subscribe(Service, OnPush);
            client.Disconnected += OnDisconnected;
            state = Initializing;
            client.Request(Service, "connect", new JObject { ["token"] = config["token"], ["gameId"] = config["gameId"] }, result =>
            {
                me = (JObject)result["profile"];
                state = Initialized;
                Answer(ack, null, null, null);
                Fire("onElvonoConnected");
                Fire("onRelationshipsAvailable");
                foreach (var room in result["rooms"]) Fire("onRoomActive", room);
            }, error =>
            {
                state = Failed;
                Answer(ack, null, null, Error(error));
            });
        }

        // What the service answers to op, as JSON text; null when signed out or refused.
        public string query(string op, string argsJson)
        {
            if (state != Initialized) return null;
            try { return Text(client.Call(Service, op, JObject.Parse(argsJson))); }
            catch (ServerClientException e) { Log(op + ": " + e.Message); return null; }
        }

        // The same, answered later through ack; works before signing in (the service's token op).
        public void queryAsync(string op, string argsJson, AndroidJavaProxy ack)
        {
            (client ?? ServerClient.Instance).Request(Service, op, JObject.Parse(argsJson), result => Answer(ack, Text(result), null, null), error => Answer(ack, null, null, Error(error)));
        }

        // Keeps the request under a new object id; with an action, it also carries the action it stands for, as the user's own.
        public string createRequest(string requestJson, bool withAction)
        {
            var request = JObject.Parse(requestJson);
            lock (sync)
            {
                request["objectId"] = "request-" + ++nextId;
                requests[(string)request["objectId"]] = request;
            }
            if (withAction)
            {
                var action = (JObject)request.DeepClone();
                action.Remove("op");
                action.Remove("password");
                action["objectId"] = request["objectId"] + "/action";
                action["userId"] = me?["userId"];
                action["nick"] = me?["nick"];
                action["unixTimeStamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                action["isSelfAction"] = true;
                request["action"] = action;
            }
            return request.ToString(Formatting.None);
        }

        // Sends a kept request (with the changes given) to the service; ack gets it back updated, with the action the service recorded.
        public void processRequest(string requestId, string changesJson, AndroidJavaProxy ack)
        {
            JObject request;
            lock (sync) requests.TryGetValue(requestId ?? "", out request);
            if (request == null || state != Initialized)
            {
                Answer(ack, Text(request), null, Error(request == null ? "no request " + requestId : "not signed in", NotInitializedError));
                return;
            }
            if (changesJson != null) request.Merge(JObject.Parse(changesJson));
            var sent = (JObject)request.DeepClone();
            sent.Remove("action");
            client.Request(Service, (string)request["op"], sent, result =>
            {
                if (result["request"] is JObject update) request.Merge(update);
                if (result["profile"] is JObject profile) me = profile;
                Answer(ack, Text(request), Text(result["action"]), null);
            }, error => Answer(ack, Text(request), null, Error(error)));
        }

        public void removeObjectReference(string objectId)
        {
            lock (sync) requests.Remove(objectId);
        }

        // Nothing is kept on the device but the requests; the chat history lives with the service.
        public void purge(string roomId) { }

        public void clearDB()
        {
            shutdown();
            lock (sync) requests.Clear();
        }

        public bool shutdown()
        {
            Detach();
            state = NotInitialized;
            return true;
        }

        // This device has no web view to show, so the views close at once, as when the user backs out.
        public void showLoginView(string callbackUrl) => Fire("onLoginCancel");
        public void showRegisterView(string callbackUrl) => Fire("onRegisterCancel");

        void OnPush(string method, JObject args)
        {
            if (state == Initialized) Fire(method, ((JArray)args["args"]).ToArray());
        }

        void OnDisconnected(string reason)
        {
            Log(reason);
            Detach();
            state = NotInitialized;
            Fire("onElvonoDisconnected");
        }

        void Detach()
        {
            if (client == null) return;
            client.Unsubscribe(Service, OnPush);
            client.Disconnected -= OnDisconnected;
            client = null;
        }

        // Calls the callback on the listener whose interface declares it, with each argument as a string (JSON text or a plain value).
        void Fire(string method, params JToken[] args)
        {
            string name = InterfaceOf[method];
            foreach (var listener in listeners.Where(l => l.InterfaceName == name).ToList()) listener.Invoke(method, args.Select(Text).ToArray<object>());
        }

        static void Answer(AndroidJavaProxy ack, string result, string action, string error) => ack.Invoke("onResult", new object[] { result, action, error });

        string Error(string message, int code = 0)
        {
            Log(message);
            if (code == 0) code = ServerClient.Instance.IsConnected ? RequestFailed : ConnectionFailed;
            return new JObject { ["errorCode"] = code, ["errorMessage"] = message }.ToString(Formatting.None);
        }

        void Log(string message)
        {
            if (logLevel >= LogErrors) Debug.LogWarning("ELVONO: " + message);
        }

        static string Text(JToken token) =>
            token == null || token.Type == JTokenType.Null ? null : token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
    }
}
