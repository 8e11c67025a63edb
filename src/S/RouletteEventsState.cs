namespace S
{
    public class RouletteEventsState
    {
    }
}
