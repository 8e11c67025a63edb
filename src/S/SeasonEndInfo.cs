namespace S
{
    public class SeasonEndInfo
    {
    }
}
