namespace S
{
    public class PlayerScores
    {
    }
}
