/*
 * Lists the states a submarine can show in the store.
 */
namespace DraviBex.SharedLogic.Modules
{
    public enum SubmarineStoreState
    {
        Locked,
        Unlocked,
        Premium,
        AlreadyHas,
        Special,
        /// <summary>
        /// Bought has AlreadyHas's value, 3, so the two compare equal.
        /// </summary>
        Bought = AlreadyHas
    }
}
