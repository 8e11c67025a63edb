/*
 * Carries one submarine serial id and holds no logic of its own.
 */
namespace S
{
    public class SubmarinesModule_SetActiveSubmarine
    {
        public int serialId;
    }
}
