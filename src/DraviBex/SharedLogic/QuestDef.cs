namespace DraviBex.SharedLogic
{
    public class QuestDef
    {
        public string Id;
        public string Type;
        /// <summary>
        /// The progress that completes the quest.
        /// </summary>
        public int Target;
    }
}
