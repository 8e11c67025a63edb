namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineQuestEvents : QuestEventsModule
    {
    }
}
