/*
 * Lists the quests of one quest class from the quest module, pads the list with empty slots, and
 * counts down to the next reroll or the ad reward cooldown. Rebuild clears the pooled items and
 * creates one item per visible quest state. It then refreshes colours, the scroll bar, the reroll
 * text and the tab attention marker. SetRerollText restarts a countdown coroutine that ticks a
 * local counter once a second and clears the text at zero.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using DraviBex.Localization;
using DraviBex.Logging;
using DraviBex.Quests;
using DraviBex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;

namespace Submarines
{
    public class UiQuestScreen : QuestsScreen
    {
        [SerializeField]
        private TextMeshProUGUI _countresTMP;
        protected int timeReroll;

        protected override void Rebuild()
        {
            ClearEmptyQuest();

            ClearQuest();

            var questStates = _questModule.QuestStates();

            var activeCount = 0;
            for (var i = 0; i < questStates.Length; i++)
            {
                // A state whose id has no definition is logged and skipped; the rebuild carries
                // on.
                if (!_questDefsDictionary.ContainsKey(questStates[i].Id))
                {
                    Debug.LogError("Not found quest def: " + questStates[i].Id);
                    continue;
                }

                var qClass = _questDefsDictionary[questStates[i].Id].QuestClass;
                if (_questClass != qClass)
                {
                    continue;
                }

                var def = _questDefsDictionary[questStates[i].Id];

                // A quest is hidden once it is both completed and its revenue used, unless its
                // definition is marked always visible.
                if (!def.AlwaysVisible && questStates[i].CompleteRegistred && questStates[i].RevenueUsed) continue;

                var obj = GetQuestFromPool();
                var q = obj.GetComponent<Quest>();
                _activeQuest.Add(obj);

                // Completed quests move to the top of the list; the others are added at the bottom
                // in state order.
                if (questStates[i].CompleteRegistred)
                {
                    obj.transform.SetAsFirstSibling();
                }
                else
                {
                    obj.transform.SetAsLastSibling();
                }

                q.Init(def);
                activeCount++;
                obj.SetActive(true);
            }

            // Empty slots fill the list up to 10 entries, with at least one: 7 quests give 3 empty
            // slots, and 12 quests give 1.
            var emptyQuestCount = 10 - activeCount;
            emptyQuestCount = (emptyQuestCount > 0) ? emptyQuestCount : 1;
            for (var i = 0; i < emptyQuestCount; i++)
            {
                var obj = GetEmptyQuestFromPool();
                _questEmpty.Add(obj);
                obj.SetActive(true);
                obj.transform.SetAsLastSibling();
            }
            if (_countresTMP != null)
            {
                // The countdown text is enabled only while this class has quests that can be
                // rerolled.
                _countresTMP.enabled = _questModule.HasQuestsToReroll(_sharedTime.Now, _questClass);
            }


            if (_noQuestsAvailable != null)
            {  
                _noQuestsAvailable.SetActive(activeCount == 0)
                ; 
            }

            SetBackColorForAll();

            SetScrollBar();
            
            SetRerollText();

            if (_buttons != null)
            {
                _buttons.SetAttenton(_questClass, _questModule.CompletedQuestsForClass(_questClass));
            }
        }

        protected override void SetRerollText(int value = 0)
        {
            
            timeReroll = 0;
            // Stops every coroutine on this component, including any countdown already running, so
            // two countdowns never write the same text.
            StopAllCoroutines();
            if (_countresTMP == null)
            {
                return;
            }
            // For Regular quests, a non-zero value clears the text and starts no countdown, and
            // zero counts down to the next reroll. Any other class counts down the ad revenue x2
            // cooldown.
            if (value!=0&&_questClass=="Regular")
            {
                _countresTMP.text="";
                timeReroll=0;
                return;
            }
            if (value==0&&_questClass=="Regular")
            {
                SetRerollTime(true);
            }
            else
            {
                SetRerollTime(false);
            }
        }

        private void SetTimeRerollText(int time)
        {
            // The seconds are split into hours, minutes and seconds: 3725 gives "01:02:05".
            TimeSpan t = new TimeSpan(hours: 0, minutes: 0, seconds: time);
            _countresTMP.text = t.Hours.ToString("D2") +":" + t.Minutes.ToString("D2") +":"+ t.Seconds.ToString("D2");
        }

        private void SetRerollTime(bool isRegular)
        {
            timeReroll = isRegular ? (int)_questModule.GetTimeToNextReroll(_sharedTime.Now).TotalSeconds : (int)_questModule.GetAdsRevenueX2Cooldown(_sharedTime.Now).TotalSeconds;
            // A remaining time of zero or less starts no countdown and leaves the text as it was.
            if (timeReroll <= 0) return;
            StartCoroutine(UpdateTimeTextCorutine());
        }
        IEnumerator UpdateTimeTextCorutine()
        {
            // The counter is ticked here and not read again from the module. With 3 seconds left
            // it shows 00:00:03, 00:00:02 and 00:00:01 a second apart, then clears.
            while (timeReroll > 0)
            {
                SetTimeRerollText(timeReroll);
                timeReroll--;
                yield return new WaitForSeconds(1);
            }
            _countresTMP.text = "";
            
        }
    }
}
