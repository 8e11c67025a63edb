/*
 * Carries a box id string and a type string, and holds no logic.
 */
namespace S
{
    public class RouletteModule_OpenBoxTyped
    {
        public string boxId;
        public string type;
    }
}
