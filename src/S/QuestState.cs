namespace S
{
    public class QuestState
    {
        public string Id;
        public int Progress;
        public bool CompleteRegistred;
    }
}
