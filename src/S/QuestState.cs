namespace S
{
    public class QuestState
    {
        public string Id;
        public int Progress;
        public bool CompleteRegistred;
        /// <summary>
        /// Whether the reward of the completed quest has been given.
        /// </summary>
        public bool RevenueUsed;
    }
}
