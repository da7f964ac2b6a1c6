// Stand-in for Photon's cloud, the relay behind the PUN classic stand-in (stubs/Photon): rooms per game version, random
// join on the properties listed for the lobby, players (actor ids per room from 1) with names and properties, the master
// client (the earliest remaining player), RPCs by target and observed-view data forwarded to the room, the server clock.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class Relay : Service
    {
        class Peer
        {
            public Session Session;
            public string Version, Name;
            public int Id;
            public JObject Props;
            public Room Room;
        }

        class Room
        {
            public string Version, Name;
            public int Max, NextId = 1;
            public bool Open = true, Visible;
            public JObject Props;
            public string[] Lobby;
            public readonly List<Peer> Peers = new List<Peer>(); // in join order
            public int Master => Peers[0].Id;
            public bool Full => Max > 0 && Peers.Count >= Max;
        }

        readonly List<Room> rooms = new List<Room>(); // in creation order: a random join takes the oldest that fits

        public Relay()
        {
            On("connect", (s, a) =>
            {
                Closed(s);
                s.Data["photon"] = new Peer { Session = s, Version = (string)a["version"] };
                return Server.TimeMs;
            });
            On("disconnect", (s, a) => { Closed(s); return null; });
            On("create", (s, a) =>
            {
                var me = Me(s);
                // Unlike Photon, which gives a room created without a name a unique generated
                // name, this creates a room named null, so a second unnamed create in the same
                // version fails here as a duplicate.
                if (rooms.Any(r => r.Version == me.Version && r.Name == (string)a["name"])) throw new ServiceError("32766 A game with this name already exists");
                var room = new Room
                {
                    Version = me.Version, Name = (string)a["name"], Max = (int)a["max"], Visible = (bool)a["visible"],
                    Props = (JObject)a["props"], Lobby = a["lobby"].ToObject<string[]>()
                };
                rooms.Add(room);
                return Enter(me, room, a);
            });
            On("join", (s, a) =>
            {
                var me = Me(s);
                var room = rooms.FirstOrDefault(r => r.Version == me.Version && r.Name == (string)a["name"]);
                if (room == null) throw new ServiceError("32758 Game does not exist");
                if (!room.Open) throw new ServiceError("32764 Game closed");
                if (room.Full) throw new ServiceError("32765 Game full");
                return Enter(me, room, a);
            });
            On("random", (s, a) =>
            {
                var me = Me(s);
                int max = (int)a["max"];
                var expected = (JObject)a["expected"];
                var room = rooms.FirstOrDefault(r => r.Version == me.Version && r.Open && r.Visible && !r.Full && (max == 0 || r.Max == max)
                    && expected.Properties().All(p => r.Lobby.Contains(p.Name) && JToken.DeepEquals(r.Props[p.Name], p.Value)));
                if (room == null) throw new ServiceError("32760 No match found");
                return Enter(me, room, a);
            });
            On("leave", (s, a) => { Leave(Me(s)); return null; });
            On("room", (s, a) =>
            {
                var room = InRoom(s).Room;
                room.Open = (bool)a["open"];
                room.Visible = (bool)a["visible"];
                return null;
            });
            On("roomProps", (s, a) =>
            {
                var room = InRoom(s).Room;
                Merge(room.Props, (JObject)a["props"]);
                Push(room, null, "roomProps", a);
                return null;
            });
            On("player", (s, a) =>
            {
                var me = InRoom(s);
                var p = me.Room.Peers.FirstOrDefault(x => x.Id == (int)a["id"]);
                if (p == null) return null;
                if (a["name"] != null) p.Name = (string)a["name"];
                if (a["props"] is JObject props) Merge(p.Props, props);
                Push(me.Room, me, "player", a);
                return null;
            });
            On("rpc", (s, a) =>
            {
                var me = InRoom(s);
                string target = (string)a["target"];
                foreach (var p in me.Room.Peers)
                    if (target == "all" || target == "others" && p != me || target == "master" && p.Id == me.Room.Master)
                        p.Session.Push("photon", "rpc", a);
                return null;
            });
            On("view", (s, a) => { var me = InRoom(s); Push(me.Room, me, "view", a); return null; });
        }

        public override void Closed(Session session)
        {
            if (session.Data.TryGetValue("photon", out var me)) Leave((Peer)me);
            session.Data.Remove("photon");
        }

        static Peer Me(Session s) => s.Data.TryGetValue("photon", out var me) ? (Peer)me : throw new ServiceError("not connected to Photon");

        static Peer InRoom(Session s) => Me(s) is var me && me.Room != null ? me : throw new ServiceError("not in a room");

        JObject Enter(Peer me, Room room, JObject a)
        {
            Leave(me);
            me.Id = room.NextId++;
            me.Name = (string)a["player"]["name"];
            me.Props = (JObject)a["player"]["props"];
            Push(room, null, "joined", Info(me));
            room.Peers.Add(me);
            me.Room = room;
            return new JObject
            {
                ["name"] = room.Name, ["actor"] = me.Id, ["master"] = room.Master, ["open"] = room.Open, ["visible"] = room.Visible,
                ["props"] = room.Props, ["players"] = new JArray(room.Peers.Select(Info))
            };
        }

        void Leave(Peer me)
        {
            var room = me.Room;
            if (room == null) return;
            me.Room = null;
            room.Peers.Remove(me);
            if (room.Peers.Count == 0) rooms.Remove(room);
            else Push(room, null, "left", new JObject { ["id"] = me.Id, ["master"] = room.Master });
        }

        static JObject Info(Peer p) => new JObject { ["id"] = p.Id, ["name"] = p.Name, ["props"] = p.Props };

        static void Push(Room room, Peer except, string op, JObject args)
        {
            foreach (var p in room.Peers)
                if (p != except) p.Session.Push("photon", op, args);
        }

        // A null value removes the key.
        static void Merge(JObject into, JObject changes)
        {
            foreach (var p in changes.Properties())
                if (p.Value.Type == JTokenType.Null) into.Remove(p.Name); else into[p.Name] = p.Value.DeepClone();
        }
    }
}
