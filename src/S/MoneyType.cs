/*
 * Three values, Soft 0, Hard 1 and Keys 2; every other name is an alias equal to one of them.
 */
namespace S
{
    public enum MoneyType
    {
        Soft,
        Hard,
        Keys,
        Coins = Soft,
        Money = Soft,
        SoftMoney = Soft,
        HardMoney = Hard,
        Key = Keys
    }
}
