/*
 * Gives each context its own PropertyModule, made along with the context.
 */
namespace DraviBex.SharedLogic
{
    public class PseudoContext
    {
        public PropertyModule PropertyModule { get; } = new PropertyModule();
    }
}
