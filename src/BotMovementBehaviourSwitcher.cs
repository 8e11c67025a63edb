/*
 * Base for strategies that choose a bot's movement type for a given player controller.
 */
using DraviBex.SharedLogic.Defs;

public abstract class BotMovementBehaviourSwitcher
{
    public abstract BotMovementType GetMovementType(PlayerController playerController); 
    public BotMovementBehaviourSwitcher ShallowCopy()
    {
        // The copy shares any reference fields with the original.
        return (BotMovementBehaviourSwitcher)this.MemberwiseClone();
    }
}
