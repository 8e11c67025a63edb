namespace S
{
    public class EnergyModuleState
    {
    }
}
