using System;
using DraviBex.Localization;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;

namespace DraviBex.Quests
{
    /// <summary>
    /// A row of the quest list: the quest's name and its progress towards the target.
    /// </summary>
    public class Quest : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _name;
        [SerializeField]
        private TextMeshProUGUI _progress;

        [Dependency]
        private ILocalization _localization;
        [Dependency]
        private QuestModule _questModule;

        private QuestDef _def;

        public void Init(QuestDef def)
        {
            ContainerHolder.Container.BuildUp(this);
            _def = def;
            var state = Array.Find(_questModule.QuestStates(), s => s.Id == def.Id);
            if (_name != null)
            {
                _name.text = _localization.Get(def.Id);
            }
            if (_progress != null)
            {
                _progress.text = (state == null ? 0 : state.Progress) + "/" + def.Target;
            }
        }
    }
}
