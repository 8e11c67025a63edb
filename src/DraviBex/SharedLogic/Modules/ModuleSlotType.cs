/*
 * Slot kinds, Emblem 0 through None 3.
 */
namespace DraviBex.SharedLogic.Modules
{
    public enum ModuleSlotType
    {
        Emblem,
        Consumable,
        Torpedo,
        None,
        /// <summary>
        /// An alias that shares Consumable's value 1.
        /// </summary>
        Module = Consumable
    }
}
