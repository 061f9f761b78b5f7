// Stand-in for the game server's client library (SmartFoxServer 2X C# API): the requests a client sends.
using System.Text.Json.Nodes;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
        /// <summary>The request as one line of the stand-in's wire protocol.</summary>
        JsonObject ToMessage();
    }

    public class LoginRequest : IRequest
    {
        private readonly string userName, zoneName;
        /// <summary>Any name is accepted (an empty one becomes "Guest#id"); the password is not checked.</summary>
        public LoginRequest(string userName, string password = "", string zoneName = null) { this.userName = userName; this.zoneName = zoneName; }
        public JsonObject ToMessage() { return new JsonObject { ["t"] = "login", ["name"] = userName ?? "", ["zone"] = zoneName ?? "" }; }
    }

    public class RoomSettings
    {
        public string Name;
        public int MaxUsers = 4;
        public bool IsGame;
        public string GroupId = "default";
        public RoomSettings(string name) { Name = name; }
    }

    /// <summary>Creates a room; with autoJoin the creator joins it at once (leaving its current room).</summary>
    public class CreateRoomRequest : IRequest
    {
        private readonly RoomSettings settings;
        private readonly bool autoJoin;
        public CreateRoomRequest(RoomSettings settings, bool autoJoin = false) { this.settings = settings; this.autoJoin = autoJoin; }
        public JsonObject ToMessage()
        {
            return new JsonObject { ["t"] = "createRoom", ["name"] = settings.Name, ["maxUsers"] = settings.MaxUsers,
                ["isGame"] = settings.IsGame, ["groupId"] = settings.GroupId, ["autoJoin"] = autoJoin };
        }
    }

    /// <summary>Joins a room by id (int) or name (string), leaving the current room first.</summary>
    public class JoinRoomRequest : IRequest
    {
        private readonly object id;
        public JoinRoomRequest(object id) { this.id = id is Room r ? r.Id : id; }
        public JsonObject ToMessage()
        {
            var m = new JsonObject { ["t"] = "joinRoom" };
            if (id is int i) m["id"] = i; else m["name"] = id?.ToString();
            return m;
        }
    }

    /// <summary>Leaves the room the client is in.</summary>
    public class LeaveRoomRequest : IRequest
    {
        public JsonObject ToMessage() { return new JsonObject { ["t"] = "leaveRoom" }; }
    }

    /// <summary>A command to the game logic of the room the client is in.</summary>
    public class ExtensionRequest : IRequest
    {
        private readonly string cmd;
        private readonly ISFSObject parameters;
        private readonly Room room;
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room = null) { cmd = extCmd; this.parameters = parameters; this.room = room; }
        public JsonObject ToMessage()
        {
            var p = parameters as SFSObject ?? SFSObject.NewInstance();
            return new JsonObject { ["t"] = "ext", ["cmd"] = cmd, ["params"] = p.ToJson(), ["room"] = room == null ? -1 : room.Id };
        }
    }
}
