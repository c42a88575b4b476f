// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; every video plays to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        static Advertisement() { Engine.OnReset += () => initialized = false; }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized; }

        /// <summary>
        /// Once initialised, every video finishes, for any placement; a real ad can also be skipped
        /// or fail.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Ads: video " + placementId + " " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
