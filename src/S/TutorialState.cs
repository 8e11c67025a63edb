/*
 * Holds tutorial progress: a Completed list of strings that starts empty, the step and chapter
 * numbers, and two flags.
 */
using System.Collections.Generic;

namespace S
{
    public class TutorialState
    {
        public List<string> Completed = new List<string>();
        public bool IsFirstAfterBattleTutorial;
        public int Step;
        public int Chapter;
        public bool FirstBattleFinished;
    }
}
