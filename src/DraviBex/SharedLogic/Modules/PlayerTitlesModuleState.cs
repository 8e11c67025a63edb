namespace DraviBex.SharedLogic.Modules
{
    public class PlayerTitlesModuleState
    {
    }
}
