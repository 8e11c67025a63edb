/*
 * Carries a box id string and a free flag, and holds no logic.
 */
namespace S
{
    public class RouletteModule_OpenBox
    {
        public string boxId;
        public bool free;
    }
}
