// Stands in for the Unity Ads API: an ad is ready unless a test sets Ready false, and is watched to the end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isShowing
        {
            get { return false; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool Ready = true;

        public static bool IsReady(string placementId)
        {
            return Ready;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
