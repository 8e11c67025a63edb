using System.Collections.Generic;

namespace S
{
    public class QuestModuleState
    {
        public List<QuestState> Quests = new List<QuestState>();
    }
}
