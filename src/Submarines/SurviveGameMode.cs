/*
 * A game mode that adds nothing to GameModeBase and uses all its behaviour unchanged.
 */
namespace Submarines
{
    public class SurviveGameMode : GameModeBase
    {
    }
}
