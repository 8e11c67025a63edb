/*
 * An enum that declares no named values; its default value is zero.
 */
namespace DraviBex.SharedLogic.Defs
{
    public enum SubSystemControlType
    {
    }
}
