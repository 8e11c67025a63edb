namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// A medal the player can wear in a profile slot.
    /// </summary>
    public class AchievementDef
    {
        public string Id;
        /// <summary>
        /// The name of the medal's sprite; it starts with "medal_", whose "tape_" twin is the
        /// ribbon shown in short player rows.
        /// </summary>
        public string Sprite;
        /// <summary>
        /// Whether a new profile holds the medal.
        /// </summary>
        public bool UnlockedAtStart;
    }
}
