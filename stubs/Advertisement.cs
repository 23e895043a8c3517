// Stand-in for the ad service (not rebuilt): supported, ready once initialised, and Show reports
// the result the host set, Finished unless it set another.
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

        // Host side: what the next ad shown reports.
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);

        internal static void Reset()
        {
            initialized = false;
            result = ShowResult.Finished;
        }
    }
}
