// The stand-in game server: logins, the room list and rooms of seats, over TCP on loopback with one JSON
// object per line. Every message is handled under one lock; a room's game commands go to its Table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public sealed class Server
    {
        private sealed class Conn
        {
            public int Id;
            public string Name;        // null until logged in
            public Room Room;
            public int Seat;
            public StreamWriter Writer;
            public TcpClient Client;
        }

        private sealed class Room
        {
            public int Id, MaxUsers;
            public string Name, GroupId;
            public bool IsGame;
            public Conn[] Seats;       // index 1..MaxUsers
            public Table Table;
            public IEnumerable<Conn> Members { get { return Seats.Where(c => c != null); } }
        }

        private readonly object gate = new object();
        private readonly List<Conn> conns = new List<Conn>();
        private readonly List<Room> rooms = new List<Room>();
        private readonly Func<Table> newTable;
        private TcpListener listener;
        private int nextUser = 1, nextRoom = 1;

        public int Port { get; private set; }

        /// <summary>newTable makes each room's rules (tests can pass a seeded one).</summary>
        public Server(Func<Table> newTable = null) { this.newTable = newTable ?? (() => new Table()); }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port, see Port) and serves in the background.</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "accept" }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (gate) foreach (var c in conns.ToArray()) c.Client.Close();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    var c = new Conn { Client = client, Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) };
                    lock (gate) { c.Id = nextUser++; conns.Add(c); }
                    new Thread(() => ReadLoop(c)) { IsBackground = true, Name = "user " + c.Id }.Start();
                }
            }
            catch (Exception) { }  // the listener was stopped
        }

        private void ReadLoop(Conn c)
        {
            try
            {
                var reader = new StreamReader(c.Client.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // A malformed message is logged and dropped; the connection stays.
                    try { if (JsonNode.Parse(line) is JsonObject m) lock (gate) Handle(c, m); }
                    catch (Exception e) when (e is not IOException) { Log("bad message from " + c.Id + ": " + e.Message); }
                }
            }
            catch (Exception) { }
            lock (gate) { Leave(c); conns.Remove(c); }
            c.Client.Close();
        }

        private void Handle(Conn c, JsonObject m)
        {
            string t = (string)m["t"];
            if (t == "login")
            {
                if (c.Name != null) { Send(c, new JsonObject { ["t"] = "loginError", ["msg"] = "Already logged in" }); return; }
                // The login's "zone" field is never read, so any zone is accepted. SmartFoxServer
                // 2X instead answers a login to a zone it does not define with a login error.
                string name = (string)m["name"];
                c.Name = string.IsNullOrEmpty(name) ? "Guest#" + c.Id : name;
                Log("login " + c.Id + " " + c.Name);
                Send(c, new JsonObject { ["t"] = "login", ["user"] = new JsonObject { ["id"] = c.Id, ["name"] = c.Name },
                    ["rooms"] = new JsonArray(rooms.Select(r => (JsonNode)RoomJson(r, false)).ToArray()) });
                return;
            }
            if (c.Name == null) return;
            switch (t)
            {
                case "createRoom":
                    var room = new Room { Id = nextRoom++, Name = (string)m["name"] ?? "Room", GroupId = (string)m["groupId"] ?? "default",
                        IsGame = (bool?)m["isGame"] ?? false, MaxUsers = Math.Max(1, (int?)m["maxUsers"] ?? 4) };
                    room.Seats = new Conn[room.MaxUsers + 1];
                    room.Table = newTable();
                    rooms.Add(room);
                    Log("room " + room.Id + " " + room.Name + " created by " + c.Name);
                    foreach (var u in LoggedIn()) Send(u, new JsonObject { ["t"] = "roomAdd", ["room"] = RoomJson(room, false) });
                    if ((bool?)m["autoJoin"] ?? false) Join(c, room);
                    break;
                case "joinRoom":
                    int? id = (int?)m["id"];
                    string rname = (string)m["name"];
                    var target = rooms.FirstOrDefault(r => id != null ? r.Id == id : r.Name == rname);
                    string error = target == null ? "No such room" : target == c.Room ? "Already in this room"
                        : target.Members.Count() >= target.MaxUsers ? "The room is full" : null;
                    if (error != null) Send(c, new JsonObject { ["t"] = "roomJoinError", ["msg"] = error });
                    else Join(c, target);
                    break;
                case "leaveRoom":
                    Leave(c);
                    break;
                case "ext":
                    if (c.Room == null) return;
                    var r2 = c.Room;
                    foreach (var msg in r2.Table.Handle(c.Seat, (string)m["cmd"], m["params"] as JsonObject))
                    {
                        Log("room " + r2.Id + " <- " + msg.Cmd + " " + msg.Params.ToJsonString());
                        foreach (var u in r2.Members)
                            Send(u, new JsonObject { ["t"] = "ext", ["cmd"] = msg.Cmd, ["params"] = msg.Params.DeepClone(), ["room"] = r2.Id });
                    }
                    break;
            }
        }

        // Takes the lowest free seat; the joiner gets the room with its users, the others in it the new
        // user, everyone else the new count.
        private void Join(Conn c, Room room)
        {
            Leave(c);
            // A seat is handed out whether or not the room is a game room. In SmartFoxServer 2X,
            // only game rooms give their users player ids.
            int seat = Array.FindIndex(room.Seats, 1, s => s == null);
            room.Seats[seat] = c;
            c.Room = room;
            c.Seat = seat;
            if (seat <= 4) room.Table.Names[seat] = c.Name;
            Log(c.Name + " joins room " + room.Id + " as player " + seat);
            Send(c, new JsonObject { ["t"] = "roomJoin", ["room"] = RoomJson(room, true) });
            foreach (var u in room.Members.Where(u => u != c))
                Send(u, new JsonObject { ["t"] = "userEnter", ["room"] = RoomJson(room, false), ["user"] = UserJson(c) });
            SendCount(room);
        }

        // The users in the room, the leaver too, get its exit; an emptied room is removed.
        private void Leave(Conn c)
        {
            var room = c.Room;
            if (room == null) return;
            var user = UserJson(c);
            var members = room.Members.ToList();
            room.Seats[c.Seat] = null;
            room.Table.Leave(c.Seat);
            c.Room = null;
            c.Seat = 0;
            Log(c.Name + " leaves room " + room.Id);
            foreach (var u in members)
                Send(u, new JsonObject { ["t"] = "userExit", ["room"] = RoomJson(room, false), ["user"] = user.DeepClone() });
            if (room.Members.Any()) { SendCount(room); return; }
            rooms.Remove(room);
            foreach (var u in LoggedIn()) Send(u, new JsonObject { ["t"] = "roomRemove", ["id"] = room.Id });
        }

        private void SendCount(Room room)
        {
            foreach (var u in LoggedIn().Where(u => u.Room != room))
                Send(u, new JsonObject { ["t"] = "userCount", ["id"] = room.Id, ["count"] = room.Members.Count() });
        }

        private IEnumerable<Conn> LoggedIn() { return conns.Where(u => u.Name != null).ToList(); }

        private static JsonObject UserJson(Conn c) { return new JsonObject { ["id"] = c.Id, ["name"] = c.Name, ["pid"] = c.Seat }; }

        private static JsonObject RoomJson(Room r, bool withUsers)
        {
            var o = new JsonObject { ["id"] = r.Id, ["name"] = r.Name, ["groupId"] = r.GroupId, ["isGame"] = r.IsGame,
                ["maxUsers"] = r.MaxUsers, ["count"] = r.Members.Count() };
            if (withUsers) o["users"] = new JsonArray(r.Members.Select(u => (JsonNode)UserJson(u)).ToArray());
            return o;
        }

        private static void Send(Conn c, JsonObject m)
        {
            try { c.Writer.Write(m.ToJsonString() + "\n"); c.Writer.Flush(); }
            catch (Exception) { c.Client.Close(); }  // its reader thread then cleans up
        }

        private static void Log(string s) { Console.WriteLine(s); }
    }
}
