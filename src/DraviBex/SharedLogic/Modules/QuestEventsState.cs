namespace DraviBex.SharedLogic.Modules
{
    public class QuestEventsState
    {
    }
}
