/*
 * Holds no fields, so an instance carries no saved data.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class CompositeModuleState
    {
    }
}
