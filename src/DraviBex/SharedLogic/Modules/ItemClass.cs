/*
 * Declares no named values, so an ItemClass only holds a number.
 */
namespace DraviBex.SharedLogic.Modules
{
    public enum ItemClass
    {
    }
}
