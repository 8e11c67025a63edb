/*
 * Carries one int chapter id and holds no logic of its own.
 */
namespace S
{
    public class TutorialModule_SetChapter
    {
        public int chapterId;
    }
}
