/*
 * Declares an interface with no members, so implementing it requires nothing.
 */
namespace Submarines
{
    public interface IGameMode
    {
    }
}
