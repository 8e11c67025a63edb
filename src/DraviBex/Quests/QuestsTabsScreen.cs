/*
 * Injects dependencies on Start and passes a tab opened by name on to the tab controller. It does
 * nothing when no controller is assigned.
 */
using Submarines;
using UnityDI;
using UnityEngine;

namespace DraviBex.Quests
{
    /// <summary>
    /// The quest window with its tabs.
    /// </summary>
    public class QuestsTabsScreen : MonoBehaviour
    {
        [SerializeField]
        protected UiQuestsScreenButtonsController _tabs;

        protected virtual void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public virtual void SelectTab(string tab)
        {
            if (_tabs != null)
            {
                _tabs.OpenTab(tab);
            }
        }
    }
}
