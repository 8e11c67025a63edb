using S;

namespace DraviBex.SharedLogic.Modules
{
    public class PriceDef
    {
        public MoneyType CurrencyType;
        public int CurrencyAmount;
    }
}
