// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), not the SDK: no ad network is
// reached. A placement is always ready; showing it prints its name and reports a video watched
// to its end.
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
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
