using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class TutorialModule : Module<TutorialState>
    {
        public bool IsFirstAfterBattleTutorial => State.IsFirstAfterBattleTutorial;

        public bool IsTutorialCompleted(string tutorialId)
        {
            return State.Completed.Contains(tutorialId);
        }

        public void SetIsFirstAfterBattleTutorial(bool value)
        {
            State.IsFirstAfterBattleTutorial = value;
        }
    }
}

