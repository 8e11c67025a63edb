/*
 * An enum declared with no members; it names no values.
 */
namespace Submarines
{
    public enum RewardsType
    {
    }
}
