using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class PremiumShopModuleState
    {
        public string DeveloperPayload;
        /// <summary>
        /// The store transactions already claimed, so that a receipt grants its item once.
        /// </summary>
        public List<string> ClaimedTransactions = new List<string>();
    }
}
