/*
 * A state type with no fields, so it keeps no data.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class MyTestModuleState
    {
    }
}
