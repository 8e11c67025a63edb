using System.Collections.Generic;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Collects what the player earned in the current battle.
    /// </summary>
    public class RewardTracker : MonoBehaviour
    {
        public enum RewardSource
        {
            MVP,
            MatchComplete,
            TDMWin
        }

        public static RewardTracker instance;

        public readonly List<RewardSource> BattleRewards = new List<RewardSource>();

        private void Awake()
        {
            instance = this;
        }

        public void AddBattleReward(RewardSource source)
        {
            BattleRewards.Add(source);
        }
    }
}
