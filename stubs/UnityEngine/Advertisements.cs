// Stand-in for Unity Ads (UnityEngine.Advertisements): shows nothing; Show prints the placement.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static bool _Initialized;

        public static void Initialize(string gameId, bool testMode) { _Initialized = true; }

        /// <summary>Every placement is ready once Initialize has been called.</summary>
        public static bool IsReady(string placementId) => _Initialized;

        public static void Show(string placementId) { Debug.Log("ad shown: " + placementId); }
    }
}
