namespace DraviBex.SharedLogic.Modules
{
    public class RandomModule
    {
    }
}
