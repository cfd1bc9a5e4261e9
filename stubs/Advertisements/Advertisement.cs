// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, and showing one is
// logged and answers Finished on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) { }

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            Host.Later(() => showOptions.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}
