// Stand-in for the video ad service: a rewarded video is always ready, and showing it reports that it was
// watched to the end. Nothing is shown.
using System;

namespace Ads
{
    public enum ShowResult { Finished }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show(Action<ShowResult> resultCallback)
        {
            Console.WriteLine("Ad: rewarded video shown");
            resultCallback(ShowResult.Finished);
        }
    }
}
