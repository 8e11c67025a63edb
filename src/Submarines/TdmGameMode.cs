/*
 * A team game mode that adds nothing to GameModeBase and keeps its behaviour.
 */
namespace Submarines
{
    public class TdmGameMode : GameModeBase
    {
    }
}
