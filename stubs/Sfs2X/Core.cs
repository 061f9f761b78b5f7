// Stand-in for the game server's client library (SmartFoxServer 2X C# API): events and their listeners.
using System.Collections.Generic;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public string Type { get; private set; }
        /// <summary>Named values of the event, as listed beside each SFSEvent constant.</summary>
        public Dictionary<string, object> Params { get; private set; }

        public BaseEvent(string type, Dictionary<string, object> args = null)
        {
            Type = type;
            Params = args ?? new Dictionary<string, object>();
        }
    }

    public class SFSEvent : BaseEvent
    {
        /// <summary>"success": bool; "errorMessage": string when it failed.</summary>
        public const string CONNECTION = "connection";
        /// <summary>"reason": "manual" after Disconnect(), otherwise "unknown".</summary>
        public const string CONNECTION_LOST = "connectionLost";
        /// <summary>"user": User (also SmartFox.MySelf); SmartFox.RoomList is filled.</summary>
        public const string LOGIN = "login";
        /// <summary>"errorMessage": string.</summary>
        public const string LOGIN_ERROR = "loginError";
        /// <summary>"room": Room, a room just created (sent to every logged-in user).</summary>
        public const string ROOM_ADD = "roomAdd";
        /// <summary>"room": Room, a room removed because it became empty.</summary>
        public const string ROOM_REMOVE = "roomRemove";
        /// <summary>"room": Room, "uCount": int; sent to users who are not in that room.</summary>
        public const string USER_COUNT_CHANGE = "userCountChange";
        /// <summary>"room": Room, now SmartFox.LastJoinedRoom, with its UserList; MySelf.PlayerId is the seat.</summary>
        public const string ROOM_JOIN = "roomJoin";
        /// <summary>"errorMessage": string.</summary>
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        /// <summary>"user": User, "room": Room; sent to the users already in the room.</summary>
        public const string USER_ENTER_ROOM = "userEnterRoom";
        /// <summary>"user": User, "room": Room; sent to the users in the room, the leaver included.</summary>
        public const string USER_EXIT_ROOM = "userExitRoom";
        /// <summary>"cmd": string, "params": ISFSObject.</summary>
        public const string EXTENSION_RESPONSE = "extensionResponse";

        public SFSEvent(string type, Dictionary<string, object> args = null) : base(type, args) { }
    }
}
