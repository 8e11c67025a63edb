namespace DraviBex.SharedLogic
{
    public class QuestDef
    {
    }
}
