/*
 * Currency balances by type; MoneyModule reads a missing type as 0.
 */
using System.Collections.Generic;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class MoneyModuleState
    {
        public Dictionary<MoneyType, int> Amounts = new Dictionary<MoneyType, int>();
    }
}
