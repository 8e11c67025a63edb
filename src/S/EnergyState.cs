namespace S
{
    public class EnergyState
    {
    }
}
