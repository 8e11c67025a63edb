using System;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The free box for an ad: one every four hours.
    /// </summary>
    public class RouletteEventsModule : Module<RouletteEventsState>
    {
        private static readonly TimeSpan AdsCooldown = TimeSpan.FromHours(4);

        /// <summary>
        /// Whether a free box can be opened now.
        /// </summary>
        public bool AdsCooldownPassed => GetAdsCooldown() <= TimeSpan.Zero;

        /// <summary>
        /// The time left until the next free box; zero or less when it can be opened.
        /// </summary>
        public TimeSpan GetAdsCooldown()
        {
            return GetAdsCooldown(ContainerHolder.Container.Resolve<SharedTime>().Now);
        }

        public TimeSpan GetAdsCooldown(DateTime now)
        {
            return State.AdsTimeStamp + AdsCooldown - now;
        }

        public void StartSeason()
        {
            State.SeasonStartTime = ContainerHolder.Container.Resolve<SharedTime>().Now;
        }

        public void SetAdsTimeStamp()
        {
            State.AdsTimeStamp = ContainerHolder.Container.Resolve<SharedTime>().Now;
        }
    }
}
