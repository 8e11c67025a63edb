using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class MoneyModule : Module<MoneyModuleState>
    {
        public int GetAmount(MoneyType type)
        {
            int amount;
            return State.Amounts.TryGetValue(type, out amount) ? amount : 0;
        }
    }
}
