using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// The experience each reward brings, in the order of RewardSource.
        /// </summary>
        [SerializeField]
        private List<int> _experience = new List<int>();

        /// <summary>
        /// The experience of the rewards earned so far.
        /// </summary>
        public int Experience
        {
            get { return BattleRewards.Sum(r => (int)r < _experience.Count ? _experience[(int)r] : 0); }
        }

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
