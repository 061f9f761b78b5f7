// Stand-in for the game server's client library (SmartFoxServer 2X C# API): the client. It talks to the
// stand-in game server (stubs/GameServer) over TCP, one JSON object per line. A background thread reads
// the socket and queues what arrives; ProcessEvents, called from the game's loop, updates the client's
// view of users and rooms and hands each event to its listeners on the caller's thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        // Either a raw message from the server or an event made on this side (connection, connection lost).
        private readonly ConcurrentQueue<object> inbox = new ConcurrentQueue<object>();
        private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        private readonly object sendLock = new object(), stateLock = new object();
        private TcpClient client;      // the current connection; a reader of an older one stops queueing
        private StreamWriter writer;
        private volatile bool connected;

        public bool IsConnected { get { return connected; } }
        /// <summary>This client's user once logged in; PlayerId is its seat in the joined game room.</summary>
        public User MySelf { get; private set; }
        /// <summary>The room this client is in, or null.</summary>
        public Room LastJoinedRoom { get; private set; }
        /// <summary>The rooms the server has told this client about, in creation order.</summary>
        public List<Room> RoomList { get { return new List<Room>(rooms.Values); } }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!listeners.TryGetValue(eventType, out var list)) listeners[eventType] = list = new List<EventListenerDelegate>();
            list.Add(listener);
        }

        public void RemoveAllEventListeners() { listeners.Clear(); }


        /// <summary>Connects in the background; CONNECTION tells how it went.</summary>
        public void Connect(string host, int port)
        {
            if (connected) return;
            var tcp = new TcpClient();
            lock (stateLock) client = tcp;
            new Thread(() => Run(tcp, host, port)) { IsBackground = true, Name = "Sfs2X reader" }.Start();
        }

        /// <summary>Closes the connection; CONNECTION_LOST follows with "reason" "manual", and nothing after it.</summary>
        public void Disconnect()
        {
            TcpClient tcp;
            lock (stateLock)
            {
                if (!connected) { client = null; return; }  // also drops a connection still being made
                tcp = client;
                Lost(tcp, "manual");
            }
            tcp.Close();
        }

        public void Send(IRequest request)
        {
            if (!connected) return;
            string line = request.ToMessage().ToJsonString();
            try { lock (sendLock) { writer.Write(line + "\n"); writer.Flush(); } }
            catch (Exception) { lock (stateLock) Lost(client, "unknown"); }
        }

        /// <summary>Hands every queued event to its listeners, on the calling thread.</summary>
        public void ProcessEvents()
        {
            while (inbox.TryDequeue(out var item))
            {
                var evt = item as BaseEvent ?? Apply((JsonObject)item);
                if (evt == null || !listeners.TryGetValue(evt.Type, out var list)) continue;
                foreach (var listener in list.ToArray()) listener(evt);
            }
        }

        private void Run(TcpClient tcp, string host, int port)
        {
            StreamReader reader;
            try
            {
                tcp.Connect(host, port);
                tcp.NoDelay = true;
                var stream = tcp.GetStream();
                reader = new StreamReader(stream, new UTF8Encoding(false));
                lock (stateLock)
                {
                    if (client != tcp) { tcp.Close(); return; }
                    writer = new StreamWriter(stream, new UTF8Encoding(false));
                    connected = true;
                    Post(SFSEvent.CONNECTION, "success", true);
                }
            }
            catch (Exception e)
            {
                lock (stateLock) if (client == tcp) Post(SFSEvent.CONNECTION, "success", false, "errorMessage", e.Message);
                return;
            }
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var msg = JsonNode.Parse(line) as JsonObject;
                    lock (stateLock) { if (client != tcp || !connected) break; if (msg != null) inbox.Enqueue(msg); }
                }
            }
            catch (Exception) { }
            lock (stateLock) Lost(tcp, "unknown");
        }

        // Called under stateLock: the first end of the current connection is reported once.
        private void Lost(TcpClient tcp, string reason)
        {
            if (client != tcp || !connected) return;
            connected = false;
            Post(SFSEvent.CONNECTION_LOST, "reason", reason);
        }

        private void Post(string type, params object[] kv) { inbox.Enqueue(Event(type, kv)); }

        private static SFSEvent Event(string type, params object[] kv)
        {
            var args = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2) args[(string)kv[i]] = kv[i + 1];
            return new SFSEvent(type, args);
        }

        private Room RoomFrom(JsonNode j)
        {
            int id = (int)j["id"];
            if (!rooms.TryGetValue(id, out var r)) rooms[id] = r = new Room(id);
            r.Name = (string)j["name"];
            r.GroupId = (string)j["groupId"];
            r.IsGame = (bool)j["isGame"];
            r.MaxUsers = (int)j["maxUsers"];
            r.UserCount = (int)j["count"];
            return r;
        }

        private User UserFrom(JsonNode j)
        {
            int id = (int)j["id"];
            if (MySelf != null && MySelf.Id == id) { MySelf.PlayerId = (int)j["pid"]; return MySelf; }
            return new User(id, (string)j["name"], (int)j["pid"]);
        }

        // Brings the client's users and rooms up to date with one server message and makes its event.
        private SFSEvent Apply(JsonObject m)
        {
            Room room;
            User user;
            switch ((string)m["t"])
            {
                case "login":
                    MySelf = new User((int)m["user"]["id"], (string)m["user"]["name"], 0);
                    LastJoinedRoom = null;
                    rooms.Clear();
                    foreach (var r in m["rooms"].AsArray()) RoomFrom(r);
                    return Event(SFSEvent.LOGIN, "user", MySelf);
                case "loginError":
                    return Event(SFSEvent.LOGIN_ERROR, "errorMessage", (string)m["msg"]);
                case "roomAdd":
                    return Event(SFSEvent.ROOM_ADD, "room", RoomFrom(m["room"]));
                case "roomRemove":
                    if (!rooms.Remove((int)m["id"], out room)) return null;
                    return Event(SFSEvent.ROOM_REMOVE, "room", room);
                case "userCount":
                    if (!rooms.TryGetValue((int)m["id"], out room)) return null;
                    room.UserCount = (int)m["count"];
                    return Event(SFSEvent.USER_COUNT_CHANGE, "room", room, "uCount", room.UserCount);
                case "roomJoin":
                    room = RoomFrom(m["room"]);
                    room.UserList.Clear();
                    foreach (var u in m["room"]["users"].AsArray()) room.UserList.Add(UserFrom(u));
                    LastJoinedRoom = room;
                    return Event(SFSEvent.ROOM_JOIN, "room", room);
                case "roomJoinError":
                    return Event(SFSEvent.ROOM_JOIN_ERROR, "errorMessage", (string)m["msg"]);
                case "userEnter":
                    room = RoomFrom(m["room"]);
                    user = UserFrom(m["user"]);
                    room.UserList.Add(user);
                    return Event(SFSEvent.USER_ENTER_ROOM, "user", user, "room", room);
                case "userExit":
                    room = RoomFrom(m["room"]);
                    int uid = (int)m["user"]["id"];
                    user = room.UserList.Find(x => x.Id == uid) ?? UserFrom(m["user"]);
                    room.UserList.Remove(user);
                    if (user == MySelf) { MySelf.PlayerId = 0; LastJoinedRoom = null; room.UserList.Clear(); }
                    return Event(SFSEvent.USER_EXIT_ROOM, "user", user, "room", room);
                case "ext":
                    return Event(SFSEvent.EXTENSION_RESPONSE, "cmd", (string)m["cmd"], "params", SFSObject.FromJson(m["params"] as JsonObject));
                default:
                    return null;
            }
        }
    }
}
