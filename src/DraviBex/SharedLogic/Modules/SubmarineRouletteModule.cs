/*
 * The concrete RouletteModule, adding nothing to its inherited box-opening and key logic.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineRouletteModule : RouletteModule
    {
    }
}
