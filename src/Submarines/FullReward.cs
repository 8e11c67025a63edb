/*
 * Describes one granted reward for display: its name, count, reward type, icon sprite and whether
 * it is premium.
 */
using System;
using UnityEngine;

namespace Submarines
{
    public class FullReward
    {
        public String Name { get; set; }
        public int Count { get; set; }
        public RewardsType Type { get; set; }
        
        public Sprite SpriteIcon { get; set; }
        public bool IsPremium { get; set; }   
    }
}
