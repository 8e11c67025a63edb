using UnityEngine;

namespace DraviBex.Quests
{
    /// <summary>
    /// The quest window with its tabs.
    /// </summary>
    public class QuestsTabsScreen : MonoBehaviour
    {
        public virtual void SelectTab(string tab)
        {
        }
    }
}
