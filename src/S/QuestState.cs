namespace S
{
    public class QuestState
    {
    }
}
