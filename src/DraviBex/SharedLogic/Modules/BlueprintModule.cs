namespace DraviBex.SharedLogic.Modules
{
    public class BlueprintModule
    {
    }
}
