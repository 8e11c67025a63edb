namespace DraviBex.SharedLogic.Modules
{
    public class LockerModule
    {
    }
}
