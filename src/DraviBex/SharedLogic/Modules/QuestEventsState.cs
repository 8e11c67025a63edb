namespace DraviBex.SharedLogic.Modules
{
    public class QuestEventsState
    {
        /// <summary>
        /// The week of the event last seen; -1 until the first.
        /// </summary>
        public int SavedWeekIndex = -1;
        /// <summary>
        /// Whether this week's event box has been opened.
        /// </summary>
        public bool RewardClaimed;
    }
}
