/*
 * The kinds of reward a player can get; Money is the default value.
 */
namespace Submarines
{
    public enum TypeReward
    {
        Money,
        Emblem
    }
}
