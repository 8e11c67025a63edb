namespace S
{
    public class MatchEnd
    {
    }
}
