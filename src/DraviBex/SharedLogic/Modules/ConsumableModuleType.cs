/*
 * A Torpedo module goes to torpedo slots; None goes to consumable slots.
 */
namespace DraviBex.SharedLogic.Modules
{
    public enum ConsumableModuleType
    {
        Torpedo,
        None
    }
}
