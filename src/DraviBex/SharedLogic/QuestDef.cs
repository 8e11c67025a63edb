namespace DraviBex.SharedLogic
{
    public class QuestDef
    {
        public string Id;
        /// <summary>
        /// The tab of the quest: Regular, Achievement or Weekly (the weekly event's quests).
        /// </summary>
        public string QuestClass;
        public string Type;
        /// <summary>
        /// The progress that completes the quest.
        /// </summary>
        public int Target;
        /// <summary>
        /// Whether the quest stays listed after its reward is taken.
        /// </summary>
        public bool AlwaysVisible;
        /// <summary>
        /// The ChestsRewardDef given for the completed quest, or null for none.
        /// </summary>
        public string RewardId;
        /// <summary>
        /// Whether a new profile goes without the quest, which only a reroll draws.
        /// </summary>
        public bool RerollOnly;
    }
}
