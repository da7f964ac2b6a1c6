// Stand-in server: the online services the game talks to (Photon cloud, PlayFab, Facebook, chat), on loopback only.
// Protocol, one JSON object per line over TCP:
//   request {"id":N,"svc":"name","op":"name","args":{...}}
//   reply   {"id":N,"ok":true,"result":...} or {"id":N,"ok":false,"error":"..."}
//   push    {"push":"svc","op":"name","args":{...}}   (server to client, at any time)
// A connection whose first line is an HTTP request line gets the HTTP answer instead (see Http.cs).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class Server
    {
        // Every service call, push and close runs under this lock; services with timers take it too.
        public readonly object Lock = new object();
        public readonly List<Session> Sessions = new List<Session>();
        readonly Dictionary<string, Service> services = new Dictionary<string, Service>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        TcpListener listener;
        int nextSession;

        public int Port { get; private set; }
        // Server time: milliseconds since the server started.
        public long TimeMs => clock.ElapsedMilliseconds;

        public Server()
        {
            // The services, one line each.
            Register("photon", new Relay());
            Register("playfab", new PlayFabService());
            Register("facebook", new FacebookService());
            Register("chat", new ChatService());
            Get<PlayFabService>("playfab").ChatToken = Get<ChatService>("chat").IssueToken;
        }

        public void Register(string name, Service service)
        {
            lock (Lock) { service.Server = this; services[name] = service; }
        }

        public T Get<T>(string name) where T : Service
        {
            lock (Lock) return (T)services[name];
        }

        // port 0 picks a free port; Port then holds the actual one.
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "StandInServer accept" }.Start();
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l == null) return;
            l.Stop();
            Session[] open;
            lock (Lock) open = Sessions.ToArray();
            foreach (var s in open) s.Close();
        }

        void AcceptLoop()
        {
            var l = listener;
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; } // stopped
                new Thread(() => Serve(client)) { IsBackground = true, Name = "StandInServer connection" }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            client.NoDelay = true;
            client.SendTimeout = 5000;
            var stream = client.GetStream();
            var reader = new StreamReader(stream, new UTF8Encoding(false));
            string first;
            try { first = reader.ReadLine(); } catch (Exception) { client.Close(); return; }
            if (first == null) { client.Close(); return; }
            if (Http.IsRequestLine(first)) { Http.Answer(first, reader, client); return; }

            var session = new Session(this, client, Interlocked.Increment(ref nextSession));
            lock (Lock) Sessions.Add(session);
            try
            {
                for (string line = first; line != null; line = reader.ReadLine())
                    if (line.Trim().Length > 0) Handle(session, line);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                session.Close();
                lock (Lock)
                {
                    Sessions.Remove(session);
                    foreach (var svc in services.Values)
                    {
                        try { svc.Closed(session); }
                        catch (Exception e) { Console.Error.WriteLine("StandInServer: " + e); }
                    }
                }
            }
        }

        void Handle(Session session, string line)
        {
            long id = 0;
            var reply = new JObject();
            lock (Lock)
            {
                try
                {
                    var req = JObject.Parse(line);
                    id = (long?)req["id"] ?? 0;
                    string svc = (string)req["svc"], op = (string)req["op"];
                    if (svc == null || !services.TryGetValue(svc, out var service)) throw new ServiceError("unknown service: " + svc);
                    object result = service.Handle(session, op, req["args"] as JObject ?? new JObject());
                    reply["id"] = id;
                    reply["ok"] = true;
                    reply["result"] = ToToken(result);
                }
                catch (Exception e)
                {
                    if (!(e is ServiceError)) Console.Error.WriteLine("StandInServer: " + line + "\n" + e);
                    reply = new JObject { ["id"] = id, ["ok"] = false, ["error"] = e is ServiceError ? e.Message : e.GetType().Name + ": " + e.Message };
                }
                // Sent inside the lock, so a reply never overtakes pushes caused by later requests.
                session.Send(reply);
            }
        }

        public static JToken ToToken(object o) => o == null ? JValue.CreateNull() : o as JToken ?? JToken.FromObject(o);
    }

    // One client connection. Services keep per-connection state in User and Data; they hear of its close via Service.Closed.
    public class Session
    {
        public readonly Server Server;
        public readonly int Id;
        public string User;
        public readonly Dictionary<string, object> Data = new Dictionary<string, object>();
        public bool IsOpen { get; private set; } = true;
        readonly TcpClient client;
        readonly StreamWriter writer;

        public Session(Server server, TcpClient client, int id)
        {
            Server = server; this.client = client; Id = id;
            writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        }

        public void Push(string svc, string op, object args)
        {
            Send(new JObject { ["push"] = svc, ["op"] = op, ["args"] = args == null ? new JObject() : Server.ToToken(args) });
        }

        public void Send(JObject message)
        {
            string line = message.ToString(Formatting.None);
            lock (writer)
            {
                if (!IsOpen) return;
                try { writer.WriteLine(line); }
                catch (Exception) { Close(); }
            }
        }

        public void Close()
        {
            IsOpen = false;
            try { client.Close(); } catch (Exception) { }
        }

        public override string ToString() => "session " + Id + (User != null ? " (" + User + ")" : "");
    }
}
