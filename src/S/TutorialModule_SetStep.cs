/*
 * Carries one int step id and holds no logic of its own.
 */
namespace S
{
    public class TutorialModule_SetStep
    {
        public int stepId;
    }
}
