using UnityEngine;

namespace DraviBex.PremiumShop
{
    public class PremiumShopTabVisualData
    {
        public Sprite Icon;
        public string Name;
        public string TabType;
    }
}
