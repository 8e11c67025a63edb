/*
 * Binds LockerModuleState to contractless formatting through ContractlessFormatter.
 */
using DraviBex.ConcreteSharedLogic.Modules.LockerModule;

namespace MessagePack.Formatters.DraviBex.ConcreteSharedLogic.Modules.LockerModule
{
    public sealed class LockerModuleStateFormatter : ContractlessFormatter<LockerModuleState> { }
}
