namespace DraviBex.SharedLogic.Modules
{
    public class SpecialOffersModuleState
    {
    }
}
