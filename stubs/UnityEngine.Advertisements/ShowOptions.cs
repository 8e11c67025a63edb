// Stands in for the Unity Ads show options and result.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
