using System;
using System.Collections;
using ELVONO.Actions;
using ELVONO.Events.Android;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Utils;
using UnityEngine;

namespace ELVONO.Bridge.Android
{
    /// <summary>
    /// The SDK's way to its Java side: the Java bridge object gets the seven listeners once, builds
    /// requests and keeps them by ObjectId until they are processed, and answers in JSON text, which
    /// ELVONOBridge parses into the models.
    /// </summary>
    internal class ELVONOBridgeImpl
    {
        private const string JAVA_BRIDGE_CLASS = "com.elvono.sdk.platform.unity.ELVONOUnityBridge";
        private const string JAVA_ACK_LISTENER = "com.elvono.sdk.platform.unity.listener.ELVONOUnityAckListener";
        private const string KEY_ACTION = "action";
        private const string KEY_CLASS_NAME = "className";

        private static readonly object s_lock = new object();
        private static ELVONOBridgeImpl s_instance;

        private readonly AndroidJavaObject m_bridge;

        internal static ELVONOBridgeImpl Instance
        {
            get
            {
                lock (s_lock)
                {
                    return s_instance ?? (s_instance = new ELVONOBridgeImpl());
                }
            }
        }

        private ELVONOBridgeImpl()
        {
            m_bridge = new AndroidJavaClass(JAVA_BRIDGE_CLASS).CallStatic<AndroidJavaObject>("getInstance");
            var listeners = new JavaInterfaceProxy[]
            {
                new ELVONOAndroidConnectionListners(), new ELVONOAndroidIAMListener(), new ELVONOAndroidProfileListener(),
                new ELVONOAndroidRelationshipListener(), new ELVONOAndroidRoomActionListener(), new ELVONOAndroidRoomListener(),
                new ELVONOAndroidSearchListener()
            };
            foreach (var listener in listeners)
            {
                m_bridge.Call("addListener", listener);
            }
        }

        internal void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Init();
            m_bridge.Call("initialize", config.ToJson().ToString(), new AckListener((result, action, error) =>
            {
                ELVONOError elvonoError;
                ELVONOBridge.ParseErrorResult(error, out elvonoError);
                if (ack != null)
                {
                    ack(elvonoError);
                }
            }));
        }

        internal T Call<T>(string method, params object[] args)
        {
            return m_bridge.Call<T>(method, args);
        }

        internal void Call(string method, params object[] args)
        {
            m_bridge.Call(method, args);
        }

        /// <summary>
        /// What the chat service answers to op: a model, a list of models, a bool or null.
        /// </summary>
        internal T Query<T>(string op, JSONClass args)
        {
            return (T)Parse(m_bridge.Call<string>("query", op, args.ToString()), typeof(T));
        }

        internal void Query<T>(string op, JSONClass args, Action<T, ELVONOError> ack)
        {
            m_bridge.Call("queryAsync", op, args.ToString(), new AckListener((result, action, error) =>
            {
                ELVONOError elvonoError;
                ELVONOBridge.ParseErrorResult(error, out elvonoError);
                if (ack != null)
                {
                    ack((T)Parse(result, typeof(T)), elvonoError);
                }
            }));
        }

        internal void CreateRequest<TRequest>(JSONClass request, out TRequest created)
        {
            created = (TRequest)Parse(m_bridge.Call<string>("createRequest", request.ToString(), false), typeof(TRequest));
        }

        /// <summary>
        /// Also gives the action the request stands for, as the Java side builds it before sending.
        /// </summary>
        internal void CreateRequest<TRequest, TAction>(JSONClass request, out TRequest created, out TAction action)
        {
            string json = m_bridge.Call<string>("createRequest", request.ToString(), true);
            created = (TRequest)Parse(json, typeof(TRequest));
            action = (TAction)Parse(FIZZJSONParser.GetJSONClass(FIZZJSONParser.MakeJSONClass(json), KEY_ACTION, "ELVONOBridgeImpl").ToString(), typeof(TAction));
        }

        internal void Process<TRequest>(TRequest request, Action<TRequest, ELVONOError> ack, JSONClass changes = null) where TRequest : IFIZZObject
        {
            Process<TRequest, IFIZZAction>(request, (updated, action, error) =>
            {
                if (ack != null)
                {
                    ack(updated, error);
                }
            }, changes);
        }

        /// <summary>
        /// Sends a request the Java side keeps; ack (may be null) gets the request as updated by
        /// the service, or as it was when it failed, the action the service recorded, and the error.
        /// </summary>
        internal void Process<TRequest, TAction>(TRequest request, Action<TRequest, TAction, ELVONOError> ack, JSONClass changes = null) where TRequest : IFIZZObject
        {
            m_bridge.Call("processRequest", request.ObjectId, changes != null ? changes.ToString() : null, new AckListener((result, action, error) =>
            {
                ELVONOObject updated;
                ELVONOError elvonoError;
                ELVONOBridge.ParseResult(result, error, ImplOf(typeof(TRequest), result), out updated, out elvonoError);
                if (ack != null)
                {
                    ack(updated != null ? (TRequest)(object)updated : request, (TAction)Parse(action, typeof(TAction)), elvonoError);
                }
            }));
        }

        /// <summary>
        /// Lets the Java side drop the object it keeps under this id. Runs on the finalizer thread.
        /// </summary>
        internal void RemoveElvonoObjectReference(string id)
        {
            m_bridge.Call("removeObjectReference", id);
        }

        private static object Parse(string json, Type type)
        {
            if (type == typeof(bool))
            {
                return json == "true";
            }
            if (type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                JSONArray items = FIZZJSONParser.MakeJSONArray(json);
                if (items != null)
                {
                    foreach (JSONNode item in items)
                    {
                        list.Add(Parse(item.ToString(), type.GetGenericArguments()[0]));
                    }
                }
                return list;
            }
            object model;
            ELVONOBridge.ParseModelResult(json, ImplOf(type, json), out model);
            return model;
        }

        /// <summary>
        /// The class that reads a type from JSON: its Impl beside it (ELVONO.Models.Impl.ELVONORoomImpl
        /// for ELVONORoom, ELVONOKickUserActionImpl for IFIZZKickUserAction), else the type itself. An
        /// action of any kind (IFIZZAction) names its class in the JSON.
        /// </summary>
        private static Type ImplOf(Type type, string json)
        {
            string name = type == typeof(IFIZZAction) && !string.IsNullOrEmpty(json)
                ? FIZZJSONParser.GetString(FIZZJSONParser.MakeJSONClass(json), KEY_CLASS_NAME, "ELVONOBridgeImpl")
                : type.Name.Replace("IFIZZ", "ELVONO") + "Impl";
            return type.Assembly.GetType(type.Namespace + ".Impl." + name) ?? type;
        }

        /// <summary>
        /// Gets one answer of the Java side: the result and the action as JSON text, the error as
        /// ELVONOErrorImpl's JSON; each may be null.
        /// </summary>
        private class AckListener : JavaInterfaceProxy
        {
            private readonly Action<string, string, string> m_handler;

            internal AckListener(Action<string, string, string> handler) : base(JAVA_ACK_LISTENER)
            {
                m_handler = handler;
            }

            public void onResult(string result, string action, string error)
            {
                ELVONOMainThreadExecutor.Queue(() => m_handler(result, action, error));
            }
        }
    }
}
