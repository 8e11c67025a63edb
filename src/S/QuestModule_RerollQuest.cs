/*
 * Carries the id string of one quest and holds no logic of its own.
 */
namespace S
{
    public class QuestModule_RerollQuest
    {
        public string questId;
    }
}
