namespace DraviBex.SharedLogic.Modules
{
    public class PerksModule
    {
    }
}
