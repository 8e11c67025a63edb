/*
 * Shows a hard-currency pack whose name is built from its reward amounts rather than from a
 * localized name.
 */
using TMPro;
using UnityEngine;
using UnityDI;
using UnityEngine.UI;
using DraviBex.PremiumShop;
using DraviBex.Localization;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
    public class UiPremiumShopItemTypeHard : UiPremiumShopItemType
    {
        protected override void SetName(PremiumShopItemVisualData data)
        {
            string name = "";
            foreach (var reward in _submarinePremium.GetRewards(data.Def.Id))
            {
                // The amounts are joined as text with no separator, so a single reward of 500
                // gives the name "500".
                name += reward.Amount.ToString();
            }
            SetText(_nameTM, name);
        }
    }
}
