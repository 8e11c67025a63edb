/*
 * An interface with no members; Definitions implements it.
 */
namespace DraviBex.SharedLogic
{
    public interface IGameDefinitions
    {
    }
}
