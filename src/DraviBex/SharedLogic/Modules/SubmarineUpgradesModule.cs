using S;
using UnityDI;
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineUpgradesModule
    {
        /// <summary>
        /// Whether the player holds the coins and the blueprints of the type and the submarine's
        /// tier that the upgrade def of that tier asks for. The coin price is the submarine's price
        /// times the def's PriceSoft. A tier without an upgrade def cannot be upgraded.
        /// </summary>
        public bool CanUpgrade(SubmarineBlueprintType type, SubmarineItem item)
        {
            var definitions = ContainerHolder.Container.Resolve<Definitions>();
            var submarineDef = definitions.SubmarineDefDict[item.ItemId];
            SubmarineUpgradesDef upgradesDef;
            if (!definitions.SubmarineUpgradesDefDict.TryGetValue(submarineDef.Tier.ToString(), out upgradesDef))
            {
                return false;
            }
            var price = Mathf.RoundToInt(definitions.PriceDefDict[submarineDef.PriceId].CurrencyAmount * upgradesDef.PriceSoft);
            return ContainerHolder.Container.Resolve<MoneyModule>().GetAmount(MoneyType.Soft) >= price
                && ContainerHolder.Container.Resolve<BlueprintModule>().GetAmount(type, submarineDef.Tier) >= upgradesDef.PriceBlueprints;
        }
    }
}
