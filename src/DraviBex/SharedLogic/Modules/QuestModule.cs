namespace DraviBex.SharedLogic.Modules
{
    public class QuestModule
    {
    }
}
