/*
 * An empty class, which PseudoContext holds as its property module.
 */
namespace DraviBex.SharedLogic
{
    public class PropertyModule
    {
    }
}
