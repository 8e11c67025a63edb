using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class TutorialModule : Module<TutorialState>
    {
        public bool IsTutorialCompleted(string tutorialId)
        {
            return State.Completed.Contains(tutorialId);
        }
    }
}

