/*
 * An empty batch type with no members of its own.
 */
namespace DraviBex.SharedLogicBase
{
    public class CommandBatch
    {
    }
}
