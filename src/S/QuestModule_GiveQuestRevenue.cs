/*
 * Carries a quest id string and a doubleRevenue flag, and holds no logic.
 */
namespace S
{
    public class QuestModule_GiveQuestRevenue
    {
        public string questId;
        public bool doubleRevenue;
    }
}
