/*
 * Holds the live battle's mode, match length and points per kill, reachable through a static
 * Instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The settings of the battle being played.
    /// </summary>
    public class MultiplayerBehaviour : MonoBehaviour
    {
        public static MultiplayerBehaviour Instance { get; private set; }

        public S.RoundType GameMode;
        public int MatchTime;
        public List<int> PointsPerKill = new List<int>();

        private void Awake()
        {
            // The last component to wake becomes Instance.
            Instance = this;
        }

        private void OnDestroy()
        {
            // Clears Instance only if it is still this one, so destroying an older copy does not
            // drop a newer one.
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
