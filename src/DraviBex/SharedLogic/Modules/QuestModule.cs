using System;
using System.Collections.Generic;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class QuestModule : Module<QuestModuleState>
    {
        private static readonly TimeSpan AdsRevenueX2Cooldown = TimeSpan.FromHours(4);

        public bool AnyCompletedQuests => State.Quests.Exists(x => x.CompleteRegistred);

        private static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        public QuestState[] QuestStates()
        {
            return State.Quests.ToArray();
        }

        /// <summary>
        /// Whether a quest of the class is completed and its reward not yet taken.
        /// </summary>
        public bool CompletedQuestsForClass(string questClass)
        {
            var defs = Definitions.QuestDefDict;
            return State.Quests.Exists(x => x.CompleteRegistred && !x.RevenueUsed && IsOfClass(defs, x, questClass));
        }

        /// <summary>
        /// Whether a quest of the class can be rerolled now: one unfinished quest a UTC day.
        /// </summary>
        public bool HasQuestsToReroll(DateTime now, string questClass)
        {
            var defs = Definitions.QuestDefDict;
            return State.LastRerollTime.Date < now.Date && State.Quests.Exists(x => !x.CompleteRegistred && IsOfClass(defs, x, questClass));
        }

        /// <summary>
        /// The time to the next UTC day, when the reroll comes back.
        /// </summary>
        public TimeSpan GetTimeToNextReroll(DateTime now)
        {
            return now.Date.AddDays(1) - now;
        }

        /// <summary>
        /// The time left until a reward can be doubled for an ad again; zero or less when it can.
        /// </summary>
        public TimeSpan GetAdsRevenueX2Cooldown(DateTime now)
        {
            return State.AdsRevenueX2TimeStamp + AdsRevenueX2Cooldown - now;
        }

        /// <summary>
        /// An ad watched for the quest lets its reward be doubled, unless in the cooldown.
        /// </summary>
        public void QuestWatchAds(string id)
        {
            if (GetAdsRevenueX2Cooldown(ContainerHolder.Container.Resolve<SharedTime>().Now) <= TimeSpan.Zero)
            {
                State.AdsWatchedQuestId = id;
            }
        }

        public void SetAdsRevenueX2TimeStamp()
        {
            State.AdsRevenueX2TimeStamp = ContainerHolder.Container.Resolve<SharedTime>().Now;
        }

        /// <summary>
        /// Adds to the progress of every unfinished quest of the type; a quest whose progress
        /// reaches its target is completed.
        /// </summary>
        public void IncrementQuestByTypeSL(string questType, int increment)
        {
            var defs = Definitions.QuestDefDict;
            foreach (var quest in State.Quests)
            {
                QuestDef def;
                if (quest.CompleteRegistred || !defs.TryGetValue(quest.Id, out def) || def.Type != questType)
                {
                    continue;
                }
                Increment(quest, def, increment);
            }
        }

        public void IncrementQuestById(string questId, int delta)
        {
            var quest = State.Quests.Find(x => x.Id == questId);
            QuestDef def;
            if (quest != null && !quest.CompleteRegistred && Definitions.QuestDefDict.TryGetValue(questId, out def))
            {
                Increment(quest, def, delta);
            }
        }

        /// <summary>
        /// Gives the reward of a completed quest once (twice its reward when doubled, which takes
        /// an ad watched for the quest).
        /// </summary>
        public void GiveQuestRevenue(string questId, bool doubleRevenue)
        {
            var quest = State.Quests.Find(x => x.Id == questId);
            if (quest == null || !quest.CompleteRegistred || quest.RevenueUsed || doubleRevenue && State.AdsWatchedQuestId != questId)
            {
                return;
            }
            quest.RevenueUsed = true;
            State.AdsWatchedQuestId = null;
            QuestDef def;
            ChestsRewardDef reward;
            if (!Definitions.QuestDefDict.TryGetValue(questId, out def) || def.RewardId == null || !Definitions.ChestsRewardDefDict.TryGetValue(def.RewardId, out reward))
            {
                return;
            }
            var rewards = ContainerHolder.Container.Resolve<RewardsModule>();
            for (var i = doubleRevenue ? 2 : 1; i > 0; i--)
            {
                rewards.GiveReward(reward, "quest", questId);
            }
        }

        /// <summary>
        /// Swaps an unfinished quest for a quest of its class that the profile does not hold, drawn
        /// at random, at 0; allowed once a UTC day.
        /// </summary>
        public void RerollQuest(string questId)
        {
            var quest = State.Quests.Find(x => x.Id == questId);
            var now = ContainerHolder.Container.Resolve<SharedTime>().Now;
            var defs = quest == null ? null : Definitions.QuestDefs.FindAll(d => IsOfClass(Definitions.QuestDefDict, quest, d.QuestClass) && !State.Quests.Exists(x => x.Id == d.Id));
            if (quest == null || quest.CompleteRegistred || State.LastRerollTime.Date >= now.Date || defs.Count == 0)
            {
                return;
            }
            quest.Id = defs[(int)(ContainerHolder.Container.Resolve<RandomModule>().Random() * defs.Count)].Id;
            quest.Progress = 0;
            State.LastRerollTime = now;
        }

        /// <summary>
        /// Starts the quests of the class over, their rewards not taken.
        /// </summary>
        public void ResetQuestsOfClass(string questClass)
        {
            var defs = Definitions.QuestDefDict;
            foreach (var quest in State.Quests)
            {
                if (IsOfClass(defs, quest, questClass))
                {
                    quest.Progress = 0;
                    quest.CompleteRegistred = false;
                    quest.RevenueUsed = false;
                }
            }
        }

        protected internal override void InitNewState()
        {
            foreach (var def in Definitions.QuestDefs.FindAll(d => !d.RerollOnly))
            {
                State.Quests.Add(new QuestState { Id = def.Id });
            }
        }

        private static void Increment(QuestState quest, QuestDef def, int increment)
        {
            quest.Progress += increment;
            quest.CompleteRegistred = quest.Progress >= def.Target;
        }

        private static bool IsOfClass(Dictionary<string, QuestDef> defs, QuestState quest, string questClass)
        {
            QuestDef def;
            return defs.TryGetValue(quest.Id, out def) && def.QuestClass == questClass;
        }
    }
}
