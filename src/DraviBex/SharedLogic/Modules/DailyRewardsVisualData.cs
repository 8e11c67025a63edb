/*
 * Display data for one daily reward day: claim status, day number, color and text.
 */
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardsVisualData
    {
        public bool IsClaimed;
        public bool IsAvailable;
        public int Day;
        public Color Color;
        public string Description;
    }
}
