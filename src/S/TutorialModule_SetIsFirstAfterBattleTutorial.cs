/*
 * Carries one bool value and holds no logic of its own.
 */
namespace S
{
    public class TutorialModule_SetIsFirstAfterBattleTutorial
    {
        public bool value;
    }
}
