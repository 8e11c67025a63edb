namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineSpecialOffersModule
    {
    }
}
