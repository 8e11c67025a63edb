/*
 * Display values for one premium shop tab: icon, name and tab type.
 */
using UnityEngine;

namespace Submarines
{
    public class PremiumShopTabVisualData
    {
        public Sprite Icon;
        public string Name;
        public string TabType;
    }
}
