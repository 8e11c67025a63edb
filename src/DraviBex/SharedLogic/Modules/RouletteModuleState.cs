/*
 * Roulette state with no fields; RouletteModule stores no per-profile data here.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class RouletteModuleState
    {
    }
}
