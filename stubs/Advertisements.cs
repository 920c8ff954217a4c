// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which can't be reached here:
// it writes which zone it shows and reports the ad watched to its end.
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
        public static void Initialize(string gameId, bool testMode) { }

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("Ad shown: " + zoneId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
