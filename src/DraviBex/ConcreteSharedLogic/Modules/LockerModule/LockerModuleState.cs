namespace DraviBex.ConcreteSharedLogic.Modules.LockerModule
{
    public class LockerModuleState
    {
    }
}
