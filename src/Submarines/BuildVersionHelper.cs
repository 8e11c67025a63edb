/*
 * Builds a version string once and caches it in a static field. The string is the application
 * version plus a suffix. The suffix is the hard-coded build number when that is non-empty, and
 * otherwise the Android package's versionCode read through JNI.
 */
using UnityEngine;

namespace Submarines
{
    public static class BuildVersionHelper
    {
        private static string _cachedVersion;
        
        private static string buildNumber = "524";

        public static string GetBuildVersion()
        {
            // Every result ends in a dot and a suffix, so it is never empty and is computed only
            // once per run.
            if (!string.IsNullOrEmpty(_cachedVersion)) return _cachedVersion;

            _cachedVersion = Application.version;
            
            if (!string.IsNullOrEmpty(buildNumber))
            {
                // With the field as shown, an Application.version of "1.4" gives "1.4.524", and
                // the Android lookup is never reached.
                _cachedVersion = _cachedVersion + "." + buildNumber;
                return _cachedVersion;
            }

            _cachedVersion = _cachedVersion + "." + GetAndroidCodeVersion();
            return _cachedVersion;
        }

        private static int GetAndroidCodeVersion()
        {
            // Goes from UnityPlayer.currentActivity to its PackageManager and reads versionCode
            // from getPackageInfo with flags 0. This works only on an Android player.
            var activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            
            AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");

            string packageName = activity.Call<string>("getPackageName");
            var buildVersionCode = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0)
                .Get<int>("versionCode");
            return buildVersionCode;
        }
    }
}
