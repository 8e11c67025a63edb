// Stands in for Master Audio's manager: sounds are asked for and not played.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour
    {
        public static void PlaySound(string soundGroupName, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
            string variationName = null, double? scheduledTime = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
        }
    }
}
