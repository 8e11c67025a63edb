/*
 * Display values for one premium shop item, with its text already formatted, together with its
 * def.
 */
using DraviBex.SharedLogic;
using UnityEngine;

namespace Submarines
{
    public class PremiumShopItemVisualData
    {
        public string Name;
        public string Description;
        public string Price;
        public Sprite Icon;
        public PremiumShopItemDef Def;
    }
}
