// Stand-in for the SDKs' network connection: how the stand-in SDKs (Photon, PlayFab, Facebook, chat) reach the stand-in server on 127.0.0.1.
// One JSON object per line: requests {"id","svc","op","args"}, replies {"id","ok","result"|"error"}, pushes {"push","op","args"}.
// Replies and pushes arrive on a background thread; their callbacks are queued and run by Dispatch() on the game's frame loop.
namespace StandIn
{
    // Usings inside the namespace: they win over any same-named global type of the other stand-ins.
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class ServerClient
    {
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        static readonly object instanceLock = new object();
        static ServerClient instance;
        static int portOverride;

        // Port: set by tests, else env GAME_SERVER_PORT, else 7777.
        public static int Port
        {
            get
            {
                if (portOverride > 0) return portOverride;
                string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
                return string.IsNullOrEmpty(env) ? 7777 : int.Parse(env);
            }
            set { portOverride = value; }
        }

        // The process's shared connection, made on first use.
        public static ServerClient Instance
        {
            get { lock (instanceLock) return instance ?? (instance = new ServerClient(Port)); }
        }

        // Drops the shared connection; the next use of Instance connects anew (to the then current Port).
        public static void Reset()
        {
            ServerClient old;
            lock (instanceLock) { old = instance; instance = null; }
            old?.Close();
        }

        // Runs the callbacks queued so far (replies, pushes, disconnects). The frame loop calls it once a frame.
        public static void Dispatch()
        {
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var action); n--) action();
        }

        readonly int port;
        readonly object sync = new object();
        readonly Dictionary<long, Pending> pending = new Dictionary<long, Pending>();
        readonly Dictionary<string, Action<string, JObject>> subscribers = new Dictionary<string, Action<string, JObject>>();
        TcpClient client;
        StreamWriter writer;
        long nextId;

        // Run through Dispatch when an open connection is lost; the next request connects again.
        public event Action<string> Disconnected;

        public ServerClient(int port) { this.port = port; }

        public bool IsConnected { get { lock (sync) return client != null; } }

        public void Request(string svc, string op, object args, Action<JToken> onResult, Action<string> onError)
        {
            var p = new Pending { OnResult = onResult, OnError = onError };
            string error = Send(svc, op, args, p);
            if (error != null && onError != null) queue.Enqueue(() => onError(error));
        }

        // Blocking call: returns the result or throws ServerClientException (error reply, no server, timeout).
        public JToken Call(string svc, string op, object args, int timeoutMs = 10000)
        {
            var p = new Pending { Done = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously) };
            string error = Send(svc, op, args, p);
            if (error != null) throw new ServerClientException(error);
            if (!p.Done.Task.Wait(timeoutMs)) throw new ServerClientException("no reply to " + svc + "." + op + " in " + timeoutMs + " ms");
            var reply = p.Done.Task.Result;
            if ((bool?)reply["ok"] != true) throw new ServerClientException((string)reply["error"] ?? "failed");
            return reply["result"];
        }

        // onPush(op, args) runs through Dispatch for each push of the service.
        public void Subscribe(string svc, Action<string, JObject> onPush)
        {
            lock (sync) subscribers[svc] = subscribers.TryGetValue(svc, out var h) ? h + onPush : onPush;
        }

        public void Unsubscribe(string svc, Action<string, JObject> onPush)
        {
            lock (sync) if (subscribers.TryGetValue(svc, out var h)) subscribers[svc] = h - onPush;
        }

        public void Close() => Lost(null, null);

        class Pending
        {
            public Action<JToken> OnResult;
            public Action<string> OnError;
            public TaskCompletionSource<JObject> Done;
        }

        // Returns null when sent, else the error.
        string Send(string svc, string op, object args, Pending p)
        {
            var argsToken = args == null ? new JObject() : args as JToken ?? JToken.FromObject(args);
            lock (sync)
            {
                if (client == null)
                {
                    try { Connect(); }
                    catch (Exception e) { return "cannot reach the stand-in server at 127.0.0.1:" + port + ": " + e.Message; }
                }
                long id = ++nextId;
                var line = new JObject { ["id"] = id, ["svc"] = svc, ["op"] = op, ["args"] = argsToken }.ToString(Formatting.None);
                pending[id] = p;
                try { writer.WriteLine(line); }
                catch (Exception e) { pending.Remove(id); Lost(client, e.Message); return "connection lost: " + e.Message; }
                return null;
            }
        }

        void Connect()
        {
            var c = new TcpClient { NoDelay = true };
            c.Connect(IPAddress.Loopback, port);
            var stream = c.GetStream();
            client = c;
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            new Thread(() => ReadLoop(c, reader)) { IsBackground = true, Name = "ServerClient " + port }.Start();
        }

        void ReadLoop(TcpClient c, StreamReader reader)
        {
            string reason = "connection closed by the server";
            try
            {
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    if (line.Length > 0) Received(JObject.Parse(line));
            }
            catch (Exception e) { reason = "connection lost: " + e.Message; }
            Lost(c, reason);
        }

        void Received(JObject msg)
        {
            string svc = (string)msg["push"];
            if (svc != null)
            {
                string op = (string)msg["op"];
                var args = msg["args"] as JObject ?? new JObject();
                queue.Enqueue(() =>
                {
                    Action<string, JObject> h;
                    lock (sync) subscribers.TryGetValue(svc, out h);
                    h?.Invoke(op, args);
                });
                return;
            }
            long id = (long?)msg["id"] ?? 0;
            Pending p;
            lock (sync) { if (!pending.TryGetValue(id, out p)) return; pending.Remove(id); }
            if (p.Done != null) { p.Done.TrySetResult(msg); return; }
            if ((bool?)msg["ok"] == true) { if (p.OnResult != null) queue.Enqueue(() => p.OnResult(msg["result"])); }
            else if (p.OnError != null) { string error = (string)msg["error"] ?? "failed"; queue.Enqueue(() => p.OnError(error)); }
        }

        // Ends connection c (or the current one when c is null); pending requests fail. reason null: closed by us, no Disconnected.
        void Lost(TcpClient c, string reason)
        {
            List<Pending> failed;
            lock (sync)
            {
                if (client == null || (c != null && c != client)) return;
                try { client.Close(); } catch (Exception) { }
                client = null;
                writer = null;
                failed = new List<Pending>(pending.Values);
                pending.Clear();
            }
            string error = reason ?? "connection closed";
            foreach (var p in failed)
            {
                if (p.Done != null) p.Done.TrySetResult(new JObject { ["ok"] = false, ["error"] = error });
                else if (p.OnError != null) queue.Enqueue(() => p.OnError(error));
            }
            if (reason != null) queue.Enqueue(() => Disconnected?.Invoke(reason));
        }
    }

    public class ServerClientException : Exception
    {
        public ServerClientException(string message) : base(message) { }
    }
}
