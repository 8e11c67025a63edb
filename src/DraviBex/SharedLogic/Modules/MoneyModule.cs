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

        public bool EnoughMoney(PriceDef price)
        {
            return EnoughMoney(price.CurrencyType, price.CurrencyAmount);
        }

        public bool EnoughMoney(MoneyType type, int amount)
        {
            return GetAmount(type) >= amount;
        }

        /// <summary>
        /// The price in coins: the amount of a coin price, 0 for a price in another currency.
        /// </summary>
        public int GetIngamePrice(PriceDef price)
        {
            return price.CurrencyType == MoneyType.Soft ? price.CurrencyAmount : 0;
        }

        /// <summary>
        /// The share of a submarine's price paid back when it is sold.
        /// </summary>
        public float GetRepaymentRate()
        {
            return ContainerHolder.Container.Resolve<Definitions>().RepaymentRate;
        }

        /// <summary>
        /// Takes the price if the player holds it; returns whether it was taken.
        /// </summary>
        public bool Spend(PriceDef price)
        {
            if (!EnoughMoney(price))
            {
                return false;
            }
            Add(price.CurrencyType, -price.CurrencyAmount);
            return true;
        }

        /// <summary>
        /// Pays the packet's price and gives its reward, both under the packet's id. Nothing
        /// happens for an unknown packet or too little money.
        /// </summary>
        public void BuyMoneyPacket(string packetId)
        {
            var definitions = ContainerHolder.Container.Resolve<Definitions>();
            PriceDef price;
            ChestsRewardDef reward;
            if (definitions.PriceDefDict.TryGetValue(packetId, out price) && definitions.ChestsRewardDefDict.TryGetValue(packetId, out reward) && Spend(price))
            {
                ContainerHolder.Container.Resolve<RewardsModule>().GiveReward(reward, "money_packet", packetId);
            }
        }

        public void Add(MoneyType type, int amount)
        {
            if (amount == 0)
            {
                return;
            }
            State.Amounts[type] = GetAmount(type) + amount;
            OnChangeAmount.Invoke(type, State.Amounts[type]);
        }

        protected internal override void InitNewState()
        {
            State.Amounts = new Dictionary<MoneyType, int>(ContainerHolder.Container.Resolve<Definitions>().StartMoney);
        }
    }
}
