/*
 * Quest tabs screen that injects its dependencies on Start without calling the base Start, and
 * opens the requested tab when a tab control is present.
 */
using DraviBex.Quests;
using DraviBex.SharedLogic;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public class UiQuestTabsScreen : QuestsTabsScreen
    {
        protected override void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public override void SelectTab(string tab)
        {
            if (_tabs != null) _tabs.OpenTab(tab);
        }
    }
}
