using System;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Energy of each type: one unit comes back each RestoreMinutes of its def, up to the max.
    /// </summary>
    public class EnergyModule : Module<EnergyModuleState>
    {
        private static Definitions Definitions
        {
            get { return ContainerHolder.Container.Resolve<Definitions>(); }
        }

        public int MaxEnergy(EnergyType type)
        {
            return GetDef(type).MaxAmount;
        }

        /// <summary>
        /// The energy at the time, with the units that came back since the last refill.
        /// </summary>
        public int GetCurrentAmount(EnergyType type, DateTime now)
        {
            var state = GetEnergyState(type);
            var max = MaxEnergy(type);
            if (state.Amount >= max)
            {
                return state.Amount;
            }
            var elapsed = now.Ticks - state.LastRefillTime;
            var units = elapsed > 0 ? elapsed / GetPeriod(type).Ticks : 0;
            return (int)Math.Min(max, state.Amount + units);
        }

        /// <summary>
        /// The time left until the next unit comes back; zero when the energy is full.
        /// </summary>
        public TimeSpan SpanToNextRefill(EnergyType type, DateTime now)
        {
            if (GetCurrentAmount(type, now) >= MaxEnergy(type))
            {
                return TimeSpan.Zero;
            }
            var period = GetPeriod(type).Ticks;
            var elapsed = Math.Max(0, now.Ticks - GetEnergyState(type).LastRefillTime);
            return TimeSpan.FromTicks(period - elapsed % period);
        }

        public PriceDef GetRestorePriceForType(EnergyType type)
        {
            return Definitions.PriceDefDict[GetDef(type).RestorePriceId];
        }

        public PriceDef GetRestorePrice(EnergyType energyType)
        {
            return GetRestorePriceForType(energyType);
        }

        public EnergyState GetEnergyState(EnergyType energyType)
        {
            EnergyState state;
            if (!State.States.TryGetValue(energyType, out state))
            {
                state = NewState(energyType, DateTime.UtcNow.Ticks);
                State.States[energyType] = state;
            }
            return state;
        }

        public void AddEnergyState(EnergyState energyState)
        {
            State.States[energyState.Type] = energyState;
        }

        /// <summary>
        /// Takes the energy if there is that much now; otherwise nothing happens.
        /// </summary>
        public void Spend(EnergyType energyType, int amount)
        {
            var now = DateTime.UtcNow.Ticks;
            Settle(energyType, now);
            var state = GetEnergyState(energyType);
            if (state.Amount < amount)
            {
                return;
            }
            state.Amount -= amount;
        }

        /// <summary>
        /// Pays the restore price and fills the energy up at the time (in ticks); nothing happens
        /// with too little money.
        /// </summary>
        public void BuyFullEnergy(EnergyType energyType, long time)
        {
            if (!ContainerHolder.Container.Resolve<MoneyModule>().Spend(GetRestorePriceForType(energyType)))
            {
                return;
            }
            SetFullEnergy(energyType, time);
        }

        /// <summary>
        /// Fills the energy up at the time (in ticks), for free.
        /// </summary>
        public void SetFullEnergy(EnergyType energyType, long time)
        {
            var state = GetEnergyState(energyType);
            state.Amount = MaxEnergy(energyType);
            state.LastRefillTime = time;
        }

        /// <summary>
        /// A new profile starts each type of energy at its start amount.
        /// </summary>
        protected internal override void InitNewState()
        {
            var now = DateTime.UtcNow.Ticks;
            foreach (var def in Definitions.EnergyDefs)
            {
                State.States[def.Type] = NewState(def.Type, now);
            }
        }

        /// <summary>
        /// Counts the units that came back into the amount; the next unit is counted from the last
        /// one, or from now when the energy is full.
        /// </summary>
        private void Settle(EnergyType type, long now)
        {
            var state = GetEnergyState(type);
            var current = GetCurrentAmount(type, new DateTime(now));
            if (current >= MaxEnergy(type))
            {
                state.LastRefillTime = now;
            }
            else
            {
                state.LastRefillTime += (current - state.Amount) * GetPeriod(type).Ticks;
            }
            state.Amount = current;
        }

        private EnergyState NewState(EnergyType type, long time)
        {
            return new EnergyState { Type = type, Amount = GetDef(type).StartAmount, LastRefillTime = time };
        }

        private TimeSpan GetPeriod(EnergyType type)
        {
            return TimeSpan.FromMinutes(GetDef(type).RestoreMinutes);
        }

        private static EnergyDef GetDef(EnergyType type)
        {
            return Definitions.EnergyDefs.Find(x => x.Type == type);
        }
    }
}
