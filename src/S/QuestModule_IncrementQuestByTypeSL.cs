/*
 * Carries a quest type as a string with an int increment, no logic.
 */
namespace S
{
    public class QuestModule_IncrementQuestByTypeSL
    {
        public string questType;
        public int increment;
    }
}
