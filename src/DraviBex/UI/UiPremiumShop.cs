using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>
    /// The premium shop screen with its tabs.
    /// </summary>
    public class UiPremiumShop : MonoBehaviour
    {
        public virtual void SelectTab(string tab, bool fromInitialisation = false)
        {
        }
    }
}
