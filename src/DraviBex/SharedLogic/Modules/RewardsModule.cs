/*
 * Turns one ChestsRewardDef into a grant by switching on its ItemType and calling the module for
 * that currency or item, resolved from the container at call time. Amount is money units, premium
 * days or blueprint count, and ItemId names the submarine or blueprint type.
 */
using System;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Gives ChestsRewardDefs to the player, whatever grants them (shop, boxes, daily rewards).
    /// </summary>
    public class RewardsModule
    {
        /// <summary>
        /// Gives the reward by its ItemType; an unknown type gives nothing.
        /// </summary>
        public void GiveReward(ChestsRewardDef reward, string source, string itemId)
        {
            var container = ContainerHolder.Container;
            // Matching is on the exact string, so an ItemType that differs in case or spelling
            // grants nothing.
            switch (reward.ItemType)
            {
                case "soft_currency":
                    container.Resolve<MoneyModule>().Add(MoneyType.Soft, reward.Amount);
                    break;
                case "hard_currency":
                    container.Resolve<MoneyModule>().Add(MoneyType.Hard, reward.Amount);
                    break;
                case "key_currency":
                    container.Resolve<MoneyModule>().Add(MoneyType.Keys, reward.Amount);
                    break;
                case "premium":
                    container.Resolve<PremiumModule>().AddPremiumDays(reward.Amount);
                    break;
                case "submarine":
                    container.Resolve<SubmarinesModule>().AddSubmarine(reward.ItemId);
                    break;
                case "bp":
                    SubmarineBlueprintType blueprintType;
                    // This overload of Enum.TryParse is case-sensitive and also accepts numeric
                    // strings. An ItemId that names no blueprint type grants nothing, and only
                    // this branch passes source and itemId on.
                    if (Enum.TryParse(reward.ItemId, out blueprintType))
                    {
                        container.Resolve<BlueprintModule>().AddSubmarineBlueprints(blueprintType, reward.Tier, reward.Amount, source, itemId);
                    }
                    break;
            }
        }
    }
}
