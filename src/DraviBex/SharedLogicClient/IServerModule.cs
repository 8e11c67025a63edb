/*
 * An empty marker interface with no members to implement.
 */
namespace DraviBex.SharedLogicClient
{
    public interface IServerModule
    {
    }
}
