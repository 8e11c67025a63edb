namespace DraviBex.SharedLogic.Modules
{
    public class EnergyModule
    {
    }
}
