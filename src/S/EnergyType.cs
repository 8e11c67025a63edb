namespace S
{
    public enum EnergyType
    {
    }
}
