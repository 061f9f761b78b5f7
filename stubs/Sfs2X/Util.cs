// Stand-in for the game server's client library (SmartFoxServer 2X C# API): connection settings.
namespace Sfs2X.Util
{
    public class ConfigData
    {
        public string Host = "127.0.0.1";
        public int Port = 9933;
        public string Zone = "";
    }
}

namespace Sfs2X.Routing
{
    // The scripts import this namespace and use nothing from it.
    internal static class NamespaceHolder { }
}
