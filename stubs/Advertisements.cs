// Plain stand-in for Unity Ads (UnityEngine.Advertisements): it shows no ad and pays nothing;
// it is ready once initialised, and Show prints that an ad was shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode = false) => initialized = true;

        public static bool isReady() => initialized;

        public static void Show() => Engine.Log("ad shown");
    }
}
