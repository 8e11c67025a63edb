/*
 * Binds one list row to a quest def. Init injects dependencies, finds the quest's state by id,
 * fills the texts and decides which of the three buttons are shown. Take, TakeX2 and Reroll need
 * Init to have set _def first. Each sends a shared-logic command, then asks the enclosing
 * QuestsScreen to rebuild, which calls Init again on every row.
 */
using System;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.Quests
{
    /// <summary>
    /// A row of the quest list: the quest's name and its progress towards the target; a done
    /// quest's reward is taken here (doubled for an ad outside the Regular class, whose unfinished
    /// quests are rerolled here instead).
    /// </summary>
    public class Quest : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _name;
        [SerializeField]
        private TextMeshProUGUI _progress;
        [SerializeField]
        private Button _takeButton;
        [SerializeField]
        private Button _takeX2Button;
        [SerializeField]
        private Button _rerollButton;

        [Dependency]
        private ILocalization _localization;
        [Dependency]
        private QuestModule _questModule;
        [Dependency]
        private SharedTime _sharedTime;
        [Dependency]
        private AdsManager _adsManager;

        private QuestDef _def;

        public void Init(QuestDef def)
        {
            ContainerHolder.Container.BuildUp(this);
            _def = def;
            // state is null when the module holds no state for this id; progress then shows 0.
            var state = Array.Find(_questModule.QuestStates(), s => s.Id == def.Id);
            if (_name != null)
            {
                _name.text = _localization.Get(def.Id);
            }
            if (_progress != null)
            {
                // For example, Progress 3 with Target 10 shows "3/10".
                _progress.text = (state == null ? 0 : state.Progress) + "/" + def.Target;
            }
            var regular = def.QuestClass == "Regular";
            // A reward can be taken once completion is registered and the revenue has not been
            // used.
            var unpaid = state != null && state.CompleteRegistred && !state.RevenueUsed;
            _takeButton.gameObject.SetActive(unpaid);
            // The doubled reward also needs the ads cooldown to be zero or past at the shared
            // time.
            _takeX2Button.gameObject.SetActive(unpaid && !regular && _questModule.GetAdsRevenueX2Cooldown(_sharedTime.Now) <= TimeSpan.Zero);
            // Rerolling needs a Regular quest that has a state, is not yet complete, and that the
            // module allows to reroll now.
            _rerollButton.gameObject.SetActive(regular && state != null && !state.CompleteRegistred && _questModule.HasQuestsToReroll(_sharedTime.Now, def.QuestClass));
        }

        public void Take()
        {
            SharedLogicCommand.QuestModule.GiveQuestRevenue(_def.Id, false);
            Refresh();
        }

        public void TakeX2()
        {
            // Nothing is given unless the ad callback runs. Inside it, the view is recorded, the
            // cooldown is stamped, and then the doubled revenue is given.
            _adsManager.ShowAd(() =>
            {
                SharedLogicCommand.QuestModule.QuestWatchAds(_def.Id);
                SharedLogicCommand.QuestModule.SetAdsRevenueX2TimeStamp();
                SharedLogicCommand.QuestModule.GiveQuestRevenue(_def.Id, true);
                Refresh();
            }, "questRevenueX2");
        }

        public void Reroll()
        {
            SharedLogicCommand.QuestModule.RerollQuest(_def.Id);
            Refresh();
        }

        private void Refresh()
        {
            // The row must sit under a QuestsScreen, or this call fails on a null result.
            GetComponentInParent<QuestsScreen>().Refresh();
        }
    }
}
