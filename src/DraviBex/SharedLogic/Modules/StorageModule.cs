namespace DraviBex.SharedLogic.Modules
{
    public class StorageModule
    {
    }
}
