/*
 * Holds a single integer level, which is zero when left unassigned.
 */
namespace S
{
    public class ExperienceModule_LevelClaimed
    {
        public int level;
    }
}
