/*
 * Carries one tutorial type as a string and holds no logic.
 */
namespace S
{
    public class TutorialModule_ResetTutorialByIdSL
    {
        public string tutorialType;
    }
}
