using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class RateGameModule : Module<RateGameState>
    {
        /// <summary>
        /// Keeps the player's total of matches when the player chose to rate the game later.
        /// </summary>
        public void RateGameLater(int totalMatches)
        {
            State.RateLaterMatches = totalMatches;
        }

        public void NeverRateGame()
        {
            State.NeverRate = true;
        }
    }
}
