/*
 * Shows a material item whose description gets the sum of all reward amounts as its {0} argument.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using DraviBex.PremiumShop;
using DraviBex.Localization;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
    public class UiPremiumShopItemTypeMaterial : UiPremiumShopItemType
    {

        protected override void SetDescription(PremiumShopItemVisualData data)
        {
            int sum = 0;
            foreach (var reward in _submarinePremium.GetRewards(data.Def.Id))
            {
                // Rewards of 30 and 20 give a sum of 50 in the description.
                sum += reward.Amount;
            }
            SetText(_descriptionTM, string.Format(_localization.Get(data.Description), sum.ToString()));
        }
    }
}
