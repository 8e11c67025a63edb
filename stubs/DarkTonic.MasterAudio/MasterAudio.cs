// Stands in for Master Audio's manager: sounds are asked for and not played; the names asked for are kept.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : UnityEngine.MonoBehaviour
    {
        private static readonly List<string> _played = new List<string>();

        /// <summary>
        /// The sound groups asked for, in order.
        /// </summary>
        public static IReadOnlyList<string> Played
        {
            get { return _played; }
        }

        public static void PlaySound(string soundGroupName, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
            string variationName = null, double? scheduledTime = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            _played.Add(soundGroupName);
        }

        private static readonly List<string> _stopped = new List<string>();

        /// <summary>
        /// The sound groups asked to stop, in order.
        /// </summary>
        public static IReadOnlyList<string> Stopped
        {
            get { return _stopped; }
        }

        public static void StopAllOfSound(string soundGroupName)
        {
            _stopped.Add(soundGroupName);
        }

        internal static void Reset()
        {
            _played.Clear();
            _stopped.Clear();
        }
    }
}
