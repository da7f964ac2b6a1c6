// The engine stand-in's messages by name (Awake, Update, OnTriggerEnter, SendMessage ...), found by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return cache[key] = found;
        }

        /// <summary>Calls the named message on one component if it has it; an exception is logged, as Unity does.</summary>
        public static bool Call(Component target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null && args.Length == 1) { m = Find(target.GetType(), name, 0); args = new object[0]; }
            if (m == null) return false;
            Invoke(target, m, args);
            return true;
        }

        internal static void Invoke(Component target, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(target, args.Length == 0 ? null : args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
                received |= value == null ? Call(c, name) || Call(c, name, new object[] { null }) : Call(c, name, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        /// <summary>Sends a message to every live script of the scene (what SDKs that call scripts by name do).</summary>
        public static void SendToAll(string name, params object[] args)
        {
            foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>())
                if (!mb.destroyed) Call(mb, name, args);
        }
    }
}
