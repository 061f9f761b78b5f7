// Stand-in for the game server's client library (SmartFoxServer 2X C# API): the namespaces that the scripts import and do not use.
namespace Sfs2X.Util
{
    // The scripts import this namespace and use nothing from it.
    internal static class UtilNamespaceHolder { }
}

namespace Sfs2X.Routing
{
    // The scripts import this namespace and use nothing from it.
    internal static class NamespaceHolder { }
}
