/*
 * Carries a total match count as one int and holds no logic.
 */
namespace S
{
    public class RateGameModule_RateGameLater
    {
        public int totalMatches;
    }
}
