// Stand-in for the game server's client library (SmartFoxServer 2X C# API): the key/value object of extension messages.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Sfs2X.Entities.Data
{
    public interface ISFSObject
    {
        void PutInt(string key, int value);
        void PutUtfString(string key, string value);
        int GetInt(string key);
        string GetUtfString(string key);
        int[] GetIntArray(string key);
        string[] GetUtfStringArray(string key);
    }

    /// <summary>On the wire it is a plain JSON object: ints, strings and arrays of them.</summary>
    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, JsonNode> data = new Dictionary<string, JsonNode>();

        public static SFSObject NewInstance() { return new SFSObject(); }

        public void PutInt(string key, int value) { data[key] = JsonValue.Create(value); }
        public void PutUtfString(string key, string value) { data[key] = value == null ? null : JsonValue.Create(value); }

        // A missing key gives the type's default (0, null), as the real library does.
        public int GetInt(string key) { return data.TryGetValue(key, out var n) && n != null ? n.GetValue<int>() : 0; }
        public string GetUtfString(string key) { return data.TryGetValue(key, out var n) && n != null ? n.GetValue<string>() : null; }
        public int[] GetIntArray(string key) { return data.TryGetValue(key, out var n) && n != null ? n.AsArray().Select(x => x.GetValue<int>()).ToArray() : null; }
        public string[] GetUtfStringArray(string key) { return data.TryGetValue(key, out var n) && n != null ? n.AsArray().Select(x => x.GetValue<string>()).ToArray() : null; }

        internal JsonObject ToJson()
        {
            var o = new JsonObject();
            foreach (var kv in data) o[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
            return o;
        }

        internal static SFSObject FromJson(JsonObject o)
        {
            var s = new SFSObject();
            if (o != null) foreach (var kv in o) s.data[kv.Key] = kv.Value == null ? null : kv.Value.DeepClone();
            return s;
        }

        public override string ToString() { return ToJson().ToJsonString(); }
    }
}
