using System.Collections.Generic;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class MoneyModule : Module<MoneyModuleState>
    {
        /// <summary>
        /// Raised with the currency and its new amount.
        /// </summary>
        public readonly ModuleEvent<MoneyType, int> OnChangeAmount = new ModuleEvent<MoneyType, int>();

        public int GetAmount(MoneyType type)
        {
            int amount;
            return State.Amounts.TryGetValue(type, out amount) ? amount : 0;
        }

        protected internal override void InitNewState()
        {
            State.Amounts = new Dictionary<MoneyType, int>(ContainerHolder.Container.Resolve<Definitions>().StartMoney);
        }
    }
}
