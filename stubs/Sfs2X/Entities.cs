// Stand-in for the game server's client library (SmartFoxServer 2X C# API): users and rooms as the client sees them.
using System.Collections.Generic;

namespace Sfs2X.Entities
{
    public class User
    {
        public int Id { get; internal set; }
        public string Name { get; internal set; }
        /// <summary>Seat 1 to 4 in the game room the user is in, in joining order; 0 outside one.</summary>
        public int PlayerId { get; internal set; }

        internal User(int id, string name, int playerId) { Id = id; Name = name; PlayerId = playerId; }
    }

    public class Room
    {
        public int Id { get; internal set; }
        public string Name { get; internal set; }
        public string GroupId { get; internal set; }
        public bool IsGame { get; internal set; }
        public int UserCount { get; internal set; }
        public int MaxUsers { get; internal set; }
        /// <summary>The users in the room; known only for the room the client has joined.</summary>
        public List<User> UserList { get; } = new List<User>();

        internal Room(int id) { Id = id; }
    }
}
