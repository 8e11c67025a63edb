/*
 * Pairs a SubmarineItem reference with an int level and holds no logic.
 */
namespace S
{
    public class PerksModule_LevelUp
    {
        public SubmarineItem item;
        public int level;
    }
}
