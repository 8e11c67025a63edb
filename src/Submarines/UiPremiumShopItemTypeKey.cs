/*
 * Shows a key item whose localized description gets the reward amount inserted as its {0}
 * argument.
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
    public class UiPremiumShopItemTypeKey : UiPremiumShopItemType
    {

        protected override void SetDescription(PremiumShopItemVisualData data)
        {
            string amount = "";
            foreach (var reward in _submarinePremium.GetRewards(data.Def.Id))
            {
                // Each reward overwrites the value, so with several rewards only the last one's
                // amount is shown.
                amount = reward.Amount.ToString();
            }
            SetText(_descriptionTM, string.Format(_localization.Get(data.Description), amount));
        }
    }
}
