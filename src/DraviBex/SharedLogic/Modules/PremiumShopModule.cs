using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The premium shop's store side: items paid in the store are claimed here once their receipt
    /// has passed the check.
    /// </summary>
    public abstract class PremiumShopModule : Module<PremiumShopModuleState>
    {
        /// <summary>
        /// Raised after an item is given, bought in the store or for in-game money.
        /// </summary>
        public readonly ModuleEvent OnPurchase = new ModuleEvent();

        public void SetDeveloperPayload(string developerPayload)
        {
            State.DeveloperPayload = developerPayload;
        }

        /// <summary>
        /// Grants the item sold under the store product (an item's own id is taken too). A
        /// transaction already claimed grants nothing.
        /// </summary>
        public void ClaimItem(string skuId, UnityPurchaseReceipt receipt)
        {
            var defs = ContainerHolder.Container.Resolve<Definitions>().PremiumShopItemDefs;
            var def = defs.Find(x => x.SkuId == skuId) ?? defs.Find(x => x.Id == skuId);
            if (def == null)
            {
                return;
            }
            var transaction = receipt == null ? null : receipt.TransactionID;
            if (!string.IsNullOrEmpty(transaction))
            {
                if (State.ClaimedTransactions.Contains(transaction))
                {
                    return;
                }
                State.ClaimedTransactions.Add(transaction);
            }
            GiveItem(def);
            OnPurchase.Invoke();
        }

        /// <summary>
        /// Gives the player what the item sells.
        /// </summary>
        protected abstract void GiveItem(PremiumShopItemDef def);
    }
}
