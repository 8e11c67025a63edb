/*
 * A class that declares no fields, methods or base type.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineChestModule
    {
    }
}
