// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, nothing is shown (the line printed says
// what would show), and the result "finished" comes to the caller's callback on the next frame.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Host.Log("ad: Unity Ads video \"" + placementId + "\" would show");
            Host.Post(() =>
            {
                if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
            });
        }
    }
}
