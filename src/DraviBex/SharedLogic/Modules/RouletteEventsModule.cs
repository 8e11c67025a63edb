namespace DraviBex.SharedLogic.Modules
{
    public class RouletteEventsModule
    {
    }
}
