namespace S
{
    public class SubmarineUpgradesModuleState
    {
    }
}
