namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineUpgradesModule
    {
    }
}
