using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public abstract class DailyRewardModule : Module<DailyRewardState>
    {
        /// <summary>
        /// The number of rewards ready to claim: the next day's reward, once a calendar day (UTC),
        /// while the table has days left.
        /// </summary>
        public int Refresh()
        {
            var defs = ContainerHolder.Container.Resolve<Definitions>().DailyRewardsDefs;
            var now = ContainerHolder.Container.Resolve<SharedTime>().Now;
            return State.LastClaimedDay < defs.Count && State.LastClaimTime.Date < now.Date ? 1 : 0;
        }
    }
}
