/*
 * Keeps the player's tutorial progress in a TutorialState that the module base loads from and
 * saves to the profile: the ids of completed tutorials, the current step and chapter, and flags
 * for the first battle. The setters only change the state in memory; it reaches the profile file
 * when the owning logic saves.
 */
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

        public void SetStep(int stepId)
        {
            State.Step = stepId;
        }

        public void SetChapter(int chapterId)
        {
            State.Chapter = chapterId;
        }

        public void SetFirstBattleFinished()
        {
            State.FirstBattleFinished = true;
        }

        public void CompleteTutorialByIdSL(string tutorialType)
        {
            // The check keeps an id from being stored twice, so completing a tutorial again
            // changes nothing.
            if (!IsTutorialCompleted(tutorialType))
            {
                State.Completed.Add(tutorialType);
            }
        }

        public void ResetTutorialByIdSL(string tutorialType)
        {
            // Afterwards IsTutorialCompleted returns false for this id until it is completed
            // again.
            State.Completed.Remove(tutorialType);
        }
    }
}

