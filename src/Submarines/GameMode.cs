using UnityDI;

namespace Submarines
{
    /// <summary>
    /// Whether a battle is being played: one while a battle's mode lives, none elsewhere.
    /// </summary>
    public class GameMode
    {
        public static readonly GameMode instance = new GameMode();

        public GameModeType GetCurrentMode()
        {
            return ContainerHolder.Container != null && ContainerHolder.Container.Resolve<GameModeBase>() != null
                ? GameModeType.Battle
                : GameModeType.NoBattle;
        }
    }
}
