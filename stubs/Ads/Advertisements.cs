// Stand-in for the Unity Ads library: no network and no video zones, so no video is ever ready.
namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string zoneId)
        {
            return false;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
        }
    }
}
