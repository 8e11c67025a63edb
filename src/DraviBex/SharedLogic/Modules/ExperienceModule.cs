using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class ExperienceModule : Module<ExperienceModuleState>
    {
        public int Exp => State.Experience;

        public int Level => State.Level;

        /// <summary>
        /// The experience that reaches the next level; at the last level listed it is the current
        /// experience.
        /// </summary>
        public int NextLevelExp
        {
            get
            {
                var levels = ContainerHolder.Container.Resolve<Definitions>().LevelExperience;
                return Level < levels.Count ? levels[Level] : Exp;
            }
        }
    }
}
