using System;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class PremiumModule : Module<PremiumModuleState>
    {
        public readonly ModuleEvent OnBuyPremium = new ModuleEvent();

        /// <summary>
        /// The premium multipliers of experience, coins and league points.
        /// </summary>
        public float ExpKoef => ContainerHolder.Container.Resolve<Definitions>().PremiumExpKoef;

        public float MoneyKoef => ContainerHolder.Container.Resolve<Definitions>().PremiumMoneyKoef;

        public float LeagueKoef => ContainerHolder.Container.Resolve<Definitions>().PremiumLeagueKoef;

        public bool IsPremiumActive(DateTime now)
        {
            return now < State.PremiumEndTime;
        }

        /// <summary>
        /// Zero when premium is not active.
        /// </summary>
        public TimeSpan TimeToFinish(DateTime now)
        {
            return IsPremiumActive(now) ? State.PremiumEndTime - now : TimeSpan.Zero;
        }

        /// <summary>
        /// Lengthens running premium by the days, or starts it now for them.
        /// </summary>
        public void AddPremiumDays(int days)
        {
            var now = ContainerHolder.Container.Resolve<SharedTime>().Now;
            State.PremiumEndTime = (IsPremiumActive(now) ? State.PremiumEndTime : now).AddDays(days);
            OnBuyPremium.Invoke();
        }
    }
}
