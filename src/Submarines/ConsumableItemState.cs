/*
 * Six values numbered 0 to 5, with Empty as the default.
 */
namespace Submarines
{
    public enum ConsumableItemState
    {
        Empty,
        Lock,
        Module,
        Torpedo,
        Emblem,
        NoSelected
    }
}
