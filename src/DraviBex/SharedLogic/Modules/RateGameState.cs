/*
 * Keeps the match total saved by "rate later" and the never-rate choice.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class RateGameState
    {
        public int RateLaterMatches;
        public bool NeverRate;
    }
}
