using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class QuestModule : Module<QuestModuleState>
    {
        public bool AnyCompletedQuests => State.Quests.Exists(x => x.CompleteRegistred);

        /// <summary>
        /// Adds to the progress of every unfinished quest of the type; a quest whose progress
        /// reaches its target is completed.
        /// </summary>
        public void IncrementQuestByTypeSL(string questType, int increment)
        {
            var defs = ContainerHolder.Container.Resolve<Definitions>().QuestDefDict;
            foreach (var quest in State.Quests)
            {
                QuestDef def;
                if (quest.CompleteRegistred || !defs.TryGetValue(quest.Id, out def) || def.Type != questType)
                {
                    continue;
                }
                quest.Progress += increment;
                quest.CompleteRegistred = quest.Progress >= def.Target;
            }
        }

        protected internal override void InitNewState()
        {
            foreach (var def in ContainerHolder.Container.Resolve<Definitions>().QuestDefs)
            {
                State.Quests.Add(new QuestState { Id = def.Id });
            }
        }
    }
}
