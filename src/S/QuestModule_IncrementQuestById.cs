/*
 * Carries a quest id string and an int delta, and holds no logic.
 */
namespace S
{
    public class QuestModule_IncrementQuestById
    {
        public string questId;
        public int delta;
    }
}
