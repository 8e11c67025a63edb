/*
 * An empty command type of the shared logic base.
 */
namespace DraviBex.SharedLogicBase
{
    public class Command
    {
    }
}
