using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The weekly event is won by completing every quest of the Weekly class; its box is then
    /// claimed once.
    /// </summary>
    public class SubmarineQuestEvents : QuestEventsModule
    {
        private const string EventQuestClass = "Weekly";

        public bool IsCliamReward => State.RewardClaimed;

        public int GetEventQuestCount()
        {
            return ContainerHolder.Container.Resolve<Definitions>().QuestDefs.FindAll(x => x.QuestClass == EventQuestClass).Count;
        }

        public int GetEventQuestCountComplited()
        {
            var defs = ContainerHolder.Container.Resolve<Definitions>().QuestDefDict;
            var quests = ContainerHolder.Container.Resolve<QuestModule>().QuestStates();
            var count = 0;
            foreach (var quest in quests)
            {
                QuestDef def;
                if (quest.CompleteRegistred && defs.TryGetValue(quest.Id, out def) && def.QuestClass == EventQuestClass)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Whether the event has quests and all of them are completed.
        /// </summary>
        public bool IsComplitedEvent()
        {
            var count = GetEventQuestCount();
            return count > 0 && GetEventQuestCountComplited() >= count;
        }

        /// <summary>
        /// The box of the event, or null when its ChestId names none.
        /// </summary>
        public PirateBoxChestDef GetEventBox(QuestEventDef def)
        {
            return def == null ? null : ContainerHolder.Container.Resolve<Definitions>().PirateBoxChestDefs.Find(x => x.Id == def.ChestId);
        }

        public void EventRewardClaimed()
        {
            State.RewardClaimed = true;
        }

        /// <summary>
        /// A new week also starts the Weekly quests over, with the box unclaimed.
        /// </summary>
        public override void UpdateEvent()
        {
            base.UpdateEvent();
            ContainerHolder.Container.Resolve<QuestModule>().ResetQuestsOfClass(EventQuestClass);
            State.RewardClaimed = false;
        }
    }
}
