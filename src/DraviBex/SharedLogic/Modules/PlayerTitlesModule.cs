namespace DraviBex.SharedLogic.Modules
{
    public class PlayerTitlesModule
    {
    }
}
