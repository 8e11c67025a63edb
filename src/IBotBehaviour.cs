/// <summary>
/// What a player's bot control offers to the rest of the game.
/// </summary>
public interface IBotBehaviour
{
    bool ShouldUpdate();
}
