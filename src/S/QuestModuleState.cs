namespace S
{
    public class QuestModuleState
    {
    }
}
