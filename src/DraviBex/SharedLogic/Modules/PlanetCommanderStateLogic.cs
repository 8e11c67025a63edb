namespace DraviBex.SharedLogic.Modules
{
    public class PlanetCommanderStateLogic
    {
    }
}
