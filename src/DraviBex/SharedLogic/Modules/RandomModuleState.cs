/*
 * Holds the generator seed, which RandomModule.Random replaces on every draw.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class RandomModuleState
    {
        public int Seed;
    }
}
