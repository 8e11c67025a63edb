/*
 * A price, looked up in PriceDefDict and paid through MoneyModule.Spend.
 */
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class PriceDef
    {
        public string Id;
        public MoneyType CurrencyType;
        public int CurrencyAmount;
    }
}
