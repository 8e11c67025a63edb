using System;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class PremiumModule : Module<PremiumModuleState>
    {
        public bool IsPremiumActive(DateTime now)
        {
            return now < State.PremiumEndTime;
        }
    }
}
