namespace DraviBex.SharedLogic
{
    public class PseudoDefinitions
    {
    }
}
