/*
 * Holds no fields, so the chest module saves no data of its own.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class ChestModuleState
    {
    }
}
