using System;
using System.Collections.Generic;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class ExperienceModule : Module<ExperienceModuleState>
    {
        public readonly ModuleEvent OnExperienceChanged = new ModuleEvent();

        /// <summary>
        /// Raised with the time and the level reached, once for each level gained.
        /// </summary>
        public readonly ModuleEvent<DateTime, int> OnLevelUp = new ModuleEvent<DateTime, int>();

        public int Exp => State.Experience;

        public int Level => State.Level;

        /// <summary>
        /// The experience that reaches the next level; at the last level listed it is the current
        /// experience.
        /// </summary>
        public int NextLevelExp => GetNextLevelExp(Level, Exp);

        /// <summary>
        /// The experience that reaches the level after the given one; at the last level listed it
        /// is the given experience.
        /// </summary>
        public int GetNextLevelExp(int level, int exp)
        {
            var levels = ContainerHolder.Container.Resolve<Definitions>().LevelExperience;
            return level < levels.Count ? levels[level] : exp;
        }

        public float LevelUpProgress => (float)Exp / NextLevelExp;

        /// <summary>
        /// The progress toward the next level once the prize experience is added, at most 1.
        /// </summary>
        public float LevelUpProgressWithPrize(int exp)
        {
            return Math.Min(1f, (float)(Exp + exp) / NextLevelExp);
        }

        /// <summary>
        /// Whether the level is the last one listed, or beyond it.
        /// </summary>
        public bool IsMaxLevel(int level)
        {
            return level >= ContainerHolder.Container.Resolve<Definitions>().LevelExperience.Count;
        }

        /// <summary>
        /// The levels above the first that were reached and whose reward is not claimed yet.
        /// </summary>
        public List<int> GetLevelsToClaim
        {
            get
            {
                var levels = new List<int>();
                for (var level = 2; level <= Level; level++)
                {
                    if (!State.ClaimedLevels.Contains(level))
                    {
                        levels.Add(level);
                    }
                }
                return levels;
            }
        }

        /// <summary>
        /// The box given for reaching the level, or null if the level gives none.
        /// </summary>
        public PirateBoxChestDef GetLevelUpBoxId(int level)
        {
            var definitions = ContainerHolder.Container.Resolve<Definitions>();
            var box = definitions.LevelUpBoxes.Find(x => x.Level == level);
            return box == null ? null : definitions.PirateBoxChestDefs.Find(x => x.Id == box.BoxId);
        }

        public void AddExperience(int delta)
        {
            var levels = ContainerHolder.Container.Resolve<Definitions>().LevelExperience;
            State.Experience += delta;
            while (State.Level < levels.Count && State.Experience >= levels[State.Level])
            {
                State.Level++;
                OnLevelUp.Invoke(ContainerHolder.Container.Resolve<SharedTime>().Now, State.Level);
            }
            OnExperienceChanged.Invoke();
        }

        /// <summary>
        /// Sets the level, within those listed, and the experience that reaches it.
        /// </summary>
        public void SetLevel(int level)
        {
            var levels = ContainerHolder.Container.Resolve<Definitions>().LevelExperience;
            State.Level = Math.Min(Math.Max(level, 1), levels.Count);
            State.Experience = levels[State.Level - 1];
            OnExperienceChanged.Invoke();
        }

        public void LevelClaimed(int level)
        {
            if (!State.ClaimedLevels.Contains(level))
            {
                State.ClaimedLevels.Add(level);
            }
        }
    }
}
