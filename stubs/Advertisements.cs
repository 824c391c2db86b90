// Stand-in for the Unity Ads service, not the service: it plays no video, is always ready, and ends
// each "video" at once with the result it holds.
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
        // How the next video ends: Finished unless a test sets Skipped or Failed.
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize (string gameId) {
        }

        public static bool IsReady (string placementId) {
            return true;
        }

        public static void Show (string placementId, ShowOptions options) {
            options.resultCallback (result);
        }
    }
}
